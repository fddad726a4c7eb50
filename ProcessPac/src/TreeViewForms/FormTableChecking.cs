/*
 * Shows one tab per controller, each holding a ucTableChecking control built from that controller.
 * The constructor that takes a PpBrowser sets the header, the button texts and the layout, and
 * each call to UpdateControls(controller) then adds one tab. The Update button runs the
 * parameterless UpdateControls, which refreshes the controls already in the tabs.
 * DeactivateControl deactivates every control kept in ucTableCheckings, empties that list,
 * disposes the tab control and clears the static instance.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.OtherForms;
using ProcessPac.PathViews;
using ProcessPac.Resources;
using ProcessPac.TreeViewUserControls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ProcessPac.TreeViewForms
{
    public partial class FormTableChecking : CommonFormInterface
    {
        /// <summary>
        /// Reset to null by DeactivateControl.
        /// </summary>
        public static FormTableChecking InstanceFormTableChecking { get; set; }

        PpBrowser _ppBrowser;

        /// <summary>
        /// Kept alongside the tab pages so DeactivateControl can reach each control without walking
        /// the tabs.
        /// </summary>
        List<ucTableChecking> ucTableCheckings = new List<ucTableChecking>();
        /// <summary>
        /// Leaves _ppBrowser null and skips BuildControls, so the header, button texts and button
        /// placement are not applied.
        /// </summary>
        public FormTableChecking()
        {
            this.InitializeComponent();
        }


        public FormTableChecking(PpBrowser ppBrowser)
        {
            this.InitializeComponent();

            _ppBrowser = ppBrowser;

            BuildControls();
        }

        void BuildControls()
        {
            this.FormHeader = ppText.TXT_TABLE_STATUS;

            this.btn_udpate.Text = ResManager.GetString("BROWSER_POPUPMENU_REFRESH");

            this.Text = this.FormHeader;

            // Removes any designer tab pages, so the only tabs are those added by
            // UpdateControls(controller).
            this.tabControl1.TabPages.Clear();

            InterfaceHelper.DefineButton(this, this.bnt_ok, 256, 5);

            // Puts OK two Update-widths to the right of Update's left edge, keeping OK's own Top;
            // with the designer values Left 333 and Width 52 this gives X = 333 + 104 = 437.
            this.bnt_ok.Location = new System.Drawing.Point(this.btn_udpate.Left + 2 * this.btn_udpate.Width, this.bnt_ok.Top);
        }

        public void UpdateControls(ObjectLogic.LgController controller)
        {
            TabPage tabPage1 = new TabPage(controller.Controller.Name);

            var ucTableChecking = new ucTableChecking(_ppBrowser);

            // The control is filled before it is placed in the tab.
            ucTableChecking.UpdateControls(controller);

            ucTableCheckings.Add(ucTableChecking);

            tabPage1.Controls.Add(ucTableChecking);

            ucTableChecking.Show();

            ucTableChecking.Dock = System.Windows.Forms.DockStyle.Fill;

            tabControl1.TabPages.Add(tabPage1);
        }

        /// <summary>
        /// Walks the tabs rather than the list and refreshes only the first ucTableChecking found
        /// in each tab; tabs without one are skipped.
        /// </summary>
        public void UpdateControls()
        {
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                TabPage tabPage = tabControl1.TabPages[i];

                if (tabPage != null)
                {
                    ucTableChecking ucTableChecking = null;

                    for (int j = 0; j < tabPage.Controls.Count; j++)
                    {
                        ucTableChecking = tabPage.Controls[j] as ucTableChecking;

                        if (ucTableChecking != null)
                        {
                            break;
                        }
                    }
                    if (ucTableChecking != null)
                    {
                        ucTableChecking.UpdateControls();
                    }
                }
            }
        }

        public override void DeactivateControl()
        {
            for (int i = 0; i < ucTableCheckings.Count; i++)
            {
                var ucTableChecking = ucTableCheckings[i];

                if (ucTableChecking != null)
                {
                    ucTableChecking.DeactivateControl();
                }
            }

            // Emptying the list means a second call has nothing left to deactivate.
            ucTableCheckings.Clear();

            this.tabControl1.Dispose();

            InstanceFormTableChecking = null;
        }

        private void btn_udpate_Click(object sender, EventArgs e)
        {
            this.UpdateControls();
        }
    }
}
