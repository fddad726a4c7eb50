/*
 * Holds per-combo-box state: an index, the previously selected index, a modify-control index
 * defaulting to -1, and two flags that start false.
 */
using System;

namespace ProcessPac.EditForms
{
    class ComboBoxTagInfo
    {
        public int Index;
        public int LastSelectedIndex;
        public int ModifyControlIndex = -1;
        public bool ListFilled;
        public bool TextChanged;
        public ComboBoxTagInfo(int Index, int LastSelectedIndex)
        {
            this.Index = Index;
            this.LastSelectedIndex = LastSelectedIndex;
            this.ListFilled = false;
            this.TextChanged = false;
        }
    }
}
