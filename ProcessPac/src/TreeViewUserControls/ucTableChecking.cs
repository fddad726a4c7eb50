/*
 * Fills a three-column list (task, table, status) from the cutting tables saved with each task of
 * one controller. UpdateControls(controller) keeps the controller so that the parameterless
 * overload can rebuild the list later. DeactivateControl forgets the controller.
 */
using System;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;

namespace ProcessPac.TreeViewUserControls
{
    /// <summary>
    /// The laser table status of one controller: for each task, each cutting table saved with the
    /// task and whether its values are valid.
    /// </summary>
    public class ucTableChecking : UserControl
    {
        private readonly PpBrowser _ppBrowser;
        private readonly ListView _list = new ListView();
        private LgController _controller;

        public ucTableChecking(PpBrowser ppBrowser)
        {
            _ppBrowser = ppBrowser;
            _list.Dock = DockStyle.Fill;
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.Columns.Add(ResManager.GetString("Label_Task"), 120);
            _list.Columns.Add(ResManager.GetString("LaserTable"), 200);
            _list.Columns.Add(ResManager.GetString("TXT_TABLE_STATUS"), 120);
            Controls.Add(_list);
        }

        public void UpdateControls(LgController controller)
        {
            _controller = controller;
            UpdateControls();
        }

        /// <summary>
        /// Lists the tables again from the tasks of the controller last given.
        /// </summary>
        public void UpdateControls()
        {
            _list.Items.Clear();
            // Without a controller the list stays empty after the clear.
            if (_controller == null)
            {
                return;
            }
            foreach (RsTask task in _controller.Controller.Tasks)
            {
                CuttingParamTables tables = new LgTask(task).SavedCuttingParamTables;
                // Tasks that have no saved tables add no rows.
                if (tables == null)
                {
                    continue;
                }
                foreach (CuttingParamTable table in tables.tableList)
                {
                    // Each table gets a fresh VisitorValid, so nothing carries over from one check
                    // to the next; the status column shows OK or the invalid-input message.
                    bool valid = new VisitorValid().VisitTable(null, table);
                    _list.Items.Add(new ListViewItem(new[] { task.Name, table.Name, valid ? "OK" : ResManager.GetString("MSG_InvalidInput") }));
                }
            }
        }

        public void DeactivateControl()
        {
            // After this, the parameterless UpdateControls shows an empty list until a controller
            // is given again.
            _list.Items.Clear();
            _controller = null;
        }
    }
}
