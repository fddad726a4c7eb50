/*
 * Index-based enumerator that reads the collection live; MoveNext advances the index first and
 * then compares it with the current Count.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace TpsView_Calibration
{
    public class LsEnumerator<T> : IEnumerator<T>
    {
        LsArrayList<T> _collection;
        int curIndex;
        T curBox;

        public LsEnumerator(LsArrayList<T> collection)
        {
            _collection = collection;
            curIndex = -1;
            curBox = default(T);
        }

        /// <summary>
        /// Count is read on each call, so items added during a loop are visited too, and a removal
        /// shifts later items down past the index.
        /// </summary>
        public bool MoveNext()
        {
            //Avoids going beyond the end of the collection.
            if (++curIndex >= _collection.Count)
            {
                return false;
            }
            else
            {
                // Set current box to next item in collection.
                curBox = _collection[curIndex];
            }
            return true;
        }

        /// <summary>
        /// Only the index is reset; Current still returns the last item until MoveNext runs.
        /// </summary>
        public void Reset() { curIndex = -1; }
        void IDisposable.Dispose() { }
        public T Current { get { return curBox; } }
        object IEnumerator.Current { get { return Current; } }
    }
}
