using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ProcessPac;
using ProcessPac.PathViews;
using ProcessPac.TreeViewNodeData;

namespace Tests.Browser
{
    // Opens the browser's context menu on a node as a right click does and clicks one of its items.
    internal static class BrowserMenu
    {
        static readonly BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static TreeNode Node(this PpBrowser b, NodeBase.ENodeType type, string text = null) =>
            Find(b.m_ActiveProcTree.Nodes, n => ((NodeBase)n.Tag).NodeType == type && (text == null || n.Text == text));

        static TreeNode Find(TreeNodeCollection nodes, Func<TreeNode, bool> match)
        {
            foreach (TreeNode n in nodes)
            {
                TreeNode found = match(n) ? n : Find(n.Nodes, match);
                if (found != null) return found;
            }
            return null;
        }

        public static string[] Items(this PpBrowser b, TreeNode node)
        {
            ContextMenu menu = (ContextMenu)typeof(PpBrowser).GetField("m_Menu", Private).GetValue(b);
            b.m_ActiveProcTree.SelectedNode = node;
            typeof(PpBrowser).GetMethod("m_Menu_Popup", Private).Invoke(b, new object[] { menu, EventArgs.Empty });
            return menu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray();
        }

        // The item's text is the resource text of the key, as the menu builds it.
        public static void Menu(this PpBrowser b, TreeNode node, string key, string suffix = "")
        {
            string text = ResManager.GetString(key) + suffix;
            b.Items(node);
            ContextMenu menu = (ContextMenu)typeof(PpBrowser).GetField("m_Menu", Private).GetValue(b);
            menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text).PerformClick();
        }

        // Answers the next file dialog as a user does: types the file name and presses Open or Save;
        // then runs next on the dialog that follows, if any.
        public static void AnswerFileDialog(string fileName, Action<Form> next = null)
        {
            Timer timer = new Timer(Tests.AddIn.AddInSession.PendingAnswers) { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (form == null) return;
                timer.Stop();
                if (next != null) Tests.AddIn.AddInSession.AnswerNextDialog(DialogResult.OK, next);
                form.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                form.Controls.OfType<Button>().Single(c => c.Text == "Open" || c.Text == "Save").PerformClick();
            };
            timer.Start();
        }

        public static T Field<T>(this PpBrowser b, string name) => (T)typeof(PpBrowser).GetField(name, Private).GetValue(b);
    }
}
