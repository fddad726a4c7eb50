/*
 * Holds an identifier, an index, a previously selected index and two flags; both constructors
 * start the two flags as false.
 */
using System;
namespace ProcessPac.CreateForms
{
    class ComboBoxTagInfo
    {
        public string Id = string.Empty;
        public int Index;
        public int LastSelectedIndex;
        public bool ListFilled;
        public bool TextChanged;
        /// <summary>
        /// Neither constructor sets this field, so it stays -1 until code assigns it directly.
        /// </summary>
        public int ModifyControlIndex = -1;

        /// <summary>
        /// Leaves Id empty; the other constructor takes Id as an argument.
        /// </summary>
        public ComboBoxTagInfo(int Index, int LastSelectedIndex)
        {
            this.Id = string.Empty;
            this.Index = Index;
            this.LastSelectedIndex = LastSelectedIndex;
            this.ListFilled = false;
            this.TextChanged = false;
        }

        public ComboBoxTagInfo(string Id, int Index, int LastSelectedIndex)
        {
            this.Id = Id;
            this.Index = Index;
            this.LastSelectedIndex = LastSelectedIndex;
            this.ListFilled = false;
            this.TextChanged = false;
        }
    }
}
