/*
 * Shows each rule of an LsTableRules as one grid row and writes edited rows back into the same
 * rule objects. UpdateControl fills the rows in list order, so row i stays tied to rule i, and
 * ApplyChanges reads them back by that position. DeactivateControl drops the rules, so a later
 * apply writes nothing and returns false.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ProcessPac.InstTemplates;
using ProcessPac.PathViews;

namespace ProcessPac.TreeViewUserControls
{
    /// <summary>
    /// Grid of the cutting table rules: shape type and size range of each rule. ApplyChanges
    /// writes the grid back into the rules.
    /// </summary>
    public class ucCuttingTableRules : CommonUCInterface
    {
        private readonly DataGridView _grid = new DataGridView();
        private LsTableRules _rules;

        public ucCuttingTableRules()
        {
            UserControlType = eUserControlType.EditTemplate;
            _grid.Dock = DockStyle.Fill;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.RowHeadersVisible = false;
            // The combo lists the enum names as strings, so its cell values are names;
            // UpdateControl writes rule.type.ToString() to match, and ApplyChanges parses the name
            // back.
            var type = new DataGridViewComboBoxColumn { Name = "Type", HeaderText = ResManager.GetString("TXT_RULE_SHAPE_TYPE"), DataSource = Enum.GetNames(typeof(RuleType)) };
            _grid.Columns.Add("Rule", "Rule");
            // The first column shows the rule's index and cannot be edited; ApplyChanges never
            // reads it.
            _grid.Columns[0].ReadOnly = true;
            _grid.Columns.Add(type);
            _grid.Columns.Add("Min", "Min");
            _grid.Columns.Add("Max", "Max");
            Controls.Add(_grid);
            Size = new System.Drawing.Size(380, 200);
        }

        public void UpdateControl(LsTableRules Rules)
        {
            _rules = Rules;
            _grid.Rows.Clear();
            foreach (LsTableRule rule in Rules.rules)
            {
                // Sizes are written in the invariant culture so they parse back the same way
                // whatever the UI culture is.
                _grid.Rows.Add(rule.index.ToString(), rule.type.ToString(),
                    rule.min.ToString(CultureInfo.InvariantCulture), rule.max.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Returns false (and leaves the rule unchanged) where a size is not a number.
        /// </summary>
        public bool ApplyChanges()
        {
            // No rules are held before UpdateControl or after DeactivateControl, so there is
            // nothing to write and the call reports failure.
            if (_rules == null)
            {
                return false;
            }
            // Commits a cell that is still being edited so its typed value is read below.
            _grid.EndEdit();
            bool valid = true;
            // Stops at the shorter of the row and rule counts, since rows and rules are paired
            // only by position.
            for (int i = 0; i < _grid.Rows.Count && i < _rules.rules.Count; i++)
            {
                DataGridViewRow row = _grid.Rows[i];
                double min, max;
                // Invariant parsing without thousands separators: "2.5" is accepted, "2,5" fails
                // and marks the row bad.
                if (!double.TryParse(Convert.ToString(row.Cells["Min"].Value), NumberStyles.Float, CultureInfo.InvariantCulture, out min)
                    || !double.TryParse(Convert.ToString(row.Cells["Max"].Value), NumberStyles.Float, CultureInfo.InvariantCulture, out max))
                {
                    // A bad row leaves its rule entirely unchanged, type included, while the
                    // remaining rows are still written; the result is false if any row failed.
                    valid = false;
                    continue;
                }
                LsTableRule rule = _rules.rules[i];
                rule.type = (RuleType)Enum.Parse(typeof(RuleType), Convert.ToString(row.Cells["Type"].Value));
                rule.min = min;
                rule.max = max;
            }
            return valid;
        }

        public override void DeactivateControl()
        {
            base.DeactivateControl();
            _rules = null;
            _grid.Rows.Clear();
        }
    }
}
