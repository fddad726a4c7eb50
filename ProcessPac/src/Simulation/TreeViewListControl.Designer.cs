using System.Windows.Forms.TreeListView.Tree;
using System.Windows.Forms.TreeListView.Tree.NodeControls;
using ProcessPac.Resources;

namespace ProcessPac.Simulation
{
    partial class TreeViewListControl
    {
        private System.ComponentModel.IContainer components = null;
        private TreeViewAdv SyncTree;
        private NodeCheckBox _nodeCheckBoxSynch;
        private NodeIcon _icon;
        private NodeTextBox _name;
        private NodeTextBox _nodeTextBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            TreeColumn nameColumn = new TreeColumn();
            TreeColumn synchronizeColumn = new TreeColumn();
            this.SyncTree = new TreeViewAdv();
            this.SyncTree.ShowPlusMinus = true;
            this._icon = new NodeIcon();
            this._nodeTextBox = new NodeTextBox();
            this._name = new NodeTextBox();
            this._nodeCheckBoxSynch = new NodeCheckBox();
            this.SuspendLayout();
            // 
            // SyncTree
            // 
            this.SyncTree.AllowDrop = true;
            this.SyncTree.BackColor = System.Drawing.SystemColors.Window;
            nameColumn.Header = ppText.PP_LOAD_SUCCEED;
            nameColumn.Width = 300;
            synchronizeColumn.Header = "Synchronize";
            synchronizeColumn.Width = 80;
            this.SyncTree.Columns.Add(nameColumn);
            this.SyncTree.Columns.Add(synchronizeColumn);
            this.SyncTree.Cursor = System.Windows.Forms.Cursors.Default;
            this.SyncTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncTree.DragDropMarkColor = System.Drawing.Color.Black;
            this.SyncTree.FullRowSelect = true;
            this.SyncTree.HideSelection = true;
            this.SyncTree.LineColor = System.Drawing.SystemColors.ControlDark;
            this.SyncTree.LoadOnDemand = true;
            this.SyncTree.Location = new System.Drawing.Point(0, 0);
            this.SyncTree.Model = null;
            this.SyncTree.Name = "SyncTree";
            this.SyncTree.NodeControls.Add(this._icon);
            this.SyncTree.NodeControls.Add(this._nodeTextBox);
            this.SyncTree.NodeControls.Add(this._name);
            this.SyncTree.NodeControls.Add(this._nodeCheckBoxSynch);
            this.SyncTree.RowHeight = 20;
            this.SyncTree.SelectedNode = null;
            this.SyncTree.SelectionMode = TreeSelectionMode.MultiSameParent;
            this.SyncTree.ShowNodeToolTips = true;
            this.SyncTree.Size = new System.Drawing.Size(465, 457);
            this.SyncTree.TabIndex = 0;
            this.SyncTree.Text = "SyncTree";
            this.SyncTree.UseColumns = true;
            this.SyncTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SyncTree_MouseClick);
            // 
            // _icon
            // 
            this._icon.DataPropertyName = "Icon";
            // 
            // _nodeTextBox
            // 
            this._nodeTextBox.DataPropertyName = "Text";
            // 
            // _name
            // 
            this._name.DataPropertyName = "Name";
            // 
            // _nodeCheckBoxSynch
            // 
            this._nodeCheckBoxSynch.Column = 1;
            this._nodeCheckBoxSynch.DataPropertyName = "CheckState1";
            this._nodeCheckBoxSynch.CheckStateChanged += new System.EventHandler<TreePathEventArgs>(this._nodeCheckBox_CheckStateChanged);
            // 
            // TreeViewListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SyncTree);
            this.Name = "TreeViewListControl";
            this.Size = new System.Drawing.Size(465, 457);
            this.ResumeLayout(false);
        }
    }
}
