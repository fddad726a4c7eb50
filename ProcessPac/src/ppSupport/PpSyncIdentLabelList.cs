/*
 * Gives syncident names short letter labels, kept separately per controller. Each table maps a
 * lower-cased name to a label chosen from the table's size when the name is added. Labels
 * therefore run A, B, … Z, AA in order of arrival and never change for names already present.
 * ClearLabelList empties a table, so numbering restarts at A.
 */
using System;
using System.Text;
using System.Collections;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio;
using ProcessPac.ObjectLogic;

namespace ProcessPac.ppSupport
{
    public class PpSyncIdentLabelList
    {
        /// <summary>
        /// One Hashtable per controller, indexed by controller number and created empty in the
        /// constructor.
        /// </summary>
        private ArrayList _LabelLists;

        public PpSyncIdentLabelList(int ControllerCount)
        {
            _LabelLists = new ArrayList();
            for (int i=0; i<ControllerCount ; i++)
            {
                Hashtable l = new Hashtable();
                _LabelLists.Add(l);
            }
        }

        /// <summary>
        /// Lower-casing makes lookups ignore case. An unseen name is added with the label for the
        /// current count, so asking about a new name also grows the table. A controller index at or
        /// past the count yields '?'.
        /// </summary>
        public string LabelText(int ControllerIndex, string SyncIdentName)
        {
            if (ControllerIndex < _LabelLists.Count)
            {
                Hashtable l = (Hashtable)_LabelLists[ControllerIndex];
                if (l.ContainsKey(SyncIdentName.ToLower()))
                {
                    return (string)l[SyncIdentName.ToLower()];
                }
                else
                {
                    l.Add(SyncIdentName.ToLower(), GetSyncLabel((l.Count)));
                    return (string)l[SyncIdentName.ToLower()];
                }
            }
            else
            {
                return "?";
            }
        }

        public void ClearLabelList(int ControllerIndex)
        {
            if (ControllerIndex < _LabelLists.Count)
            {
                Hashtable  l = (Hashtable)_LabelLists[ControllerIndex];
                l.Clear();
            }
        }

        public void InitLabelList(int ControllerIndex, int TaskIndex)
        {
            if (ControllerIndex < _LabelLists.Count)
            {
                // The active project must be a Station for this cast to succeed.
                RsTask rsTask = ((Station)Project.ActiveProject).Irc5Controllers[ControllerIndex].Tasks[TaskIndex];
                Hashtable l = (Hashtable)_LabelLists[ControllerIndex];
                AddToLabelList(rsTask , l);
            }
        }
        private void AddToLabelList(RsTask Task, Hashtable LabelList)
        {
            LgTask LogicTask = new LgTask(Task);
            IDictionaryEnumerator E = LogicTask.GetDataNamesByTypeName(PpInstructionArgumentData.TypeSyncIdent , true , true).GetEnumerator();
            while (E.MoveNext())
            { // The syncident is only appended to the end of the table. The index is not changed for the existing syncident
                // This is to make the syncident behave ok when changes are made to existing calibration data.
                if (!LabelList.ContainsKey(E.Key))
                {
                    // Keys come lower-cased from GetDataNamesByTypeName, as in LabelText.
                    LabelList.Add( E.Key , GetSyncLabel(LabelList.Count));
                }
            }
        }

        /// <summary>
        /// 65 is ASCII 'A'. Indices 0–25 give one letter (0 → A, 25 → Z). From 26 on, the quotient
        /// by 26 picks the first letter and the remainder the second: 27 gives 1 and 1, which is
        /// AB, and 701 gives ZZ.
        /// </summary>
        private string GetSyncLabel(int LabelIndex)
        {
			int first;
			int second;
			byte[] S;
            if (LabelIndex > 25)
            {
                first = LabelIndex / 26;
                second = LabelIndex - 26 * first;
                S = new byte[2];
                S[0] = (byte) (first - 1 + 65);
                S[1] = (byte) (second +65);
                return new ASCIIEncoding().GetString(S);
            }
            else
            {
                S = new byte[1];
                S[0]= (byte)( LabelIndex + 65);
                return new ASCIIEncoding().GetString(S);
            }
        }
    }
}
