// Stand-in for the WPF toolkit's DoubleUpDown numeric box: the members that the add-in calls.
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class DoubleUpDown : Control
    {
        private double? _value;
        private string _text = string.Empty;

        public string FormatString { get; set; } = string.Empty;

        /// <summary>
        /// This is only stored here, while the toolkit's control blocks typing and spinning when it
        /// is set.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public double? Value
        {
            get { return _value; }
            set
            {
                _value = value;
                _text = value.HasValue ? value.Value.ToString(FormatString, CultureInfo.CurrentCulture) : string.Empty;
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                double parsed;
                _value = double.TryParse(_text, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed) ? parsed : null;
            }
        }
    }
}
