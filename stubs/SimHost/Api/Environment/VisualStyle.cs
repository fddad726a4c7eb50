// Stand-in for the simulation host: the main window's theme (plain system colours).
using System;
using System.Drawing;

namespace ABB.Robotics.RobotStudio.Environment
{
    public class VisualStyle
    {
        Theme theme = Theme.NormalColor;

        public event EventHandler ThemeChanged;

        public Theme Theme
        {
            get => theme;
            set
            {
                if (theme == value) return;
                theme = value;
                ThemeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Color GetThemeColor(ThemeColor color)
        {
            switch (color)
            {
                case ThemeColor.SeparatorColor: return SystemColors.ControlDark;
                default: return SystemColors.Control;
            }
        }
    }
}
