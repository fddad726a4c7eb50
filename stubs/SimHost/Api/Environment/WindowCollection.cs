// Stand-in for the simulation host: the windows of the main window, placed into its dock areas.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class WindowCollection : IEnumerable<Window>
    {
        readonly List<Window> items = new List<Window>();

        public int Count => items.Count;

        /// <summary>The first window with this id, or null.</summary>
        public Window this[string id] => items.Find(w => w.Id == id);

        /// <summary>Adds a document window to the document area, a tool window to the right side.</summary>
        public void Add(Window window)
        {
            Place(window, window is DocumentWindow ? UIEnvironment.MainWindow.DocumentArea : UIEnvironment.MainWindow.GetDockArea(DockStyle.Right));
        }

        public void AddDocked(Window window, DockStyle dock)
        {
            Place(window, UIEnvironment.MainWindow.GetDockArea(dock));
        }

        /// <summary>Adds the window as another tab of the area that holds <paramref name="tabWith"/>.</summary>
        public void AddTabbed(Window window, Window tabWith)
        {
            Place(window, tabWith.Host ?? UIEnvironment.MainWindow.GetDockArea(DockStyle.Right));
        }

        public void Remove(Window window)
        {
            if (window == null || !items.Remove(window)) return;
            if (window.Host != null && window.Host.TabPages.Contains(window.Page)) window.Host.TabPages.Remove(window.Page);
            if (window.Host != null) window.Host.Visible = window.Host.TabPages.Count > 0 || window.Host.Dock == DockStyle.Fill;
            window.Host = null;
            if (Window.ActiveWindow == window) Window.ActiveWindow = null;
        }

        /// <summary>The windows of type T with this id.</summary>
        public T[] FindWindows<T>(object id) where T : Window
        {
            string key = id?.ToString();
            return items.OfType<T>().Where(w => w.Id == key).ToArray();
        }

        void Place(Window window, TabControl area)
        {
            if (!items.Contains(window)) items.Add(window);
            if (window.Host != null && window.Host != area && window.Host.TabPages.Contains(window.Page)) window.Host.TabPages.Remove(window.Page);
            window.Host = area;
            window.ShowPage();
        }

        public IEnumerator<Window> GetEnumerator() => items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
