/*
 * Typed collection over an untyped ArrayList: reads cast each element to T, and enumeration goes
 * through LsEnumerator, which walks the live list by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TpsView_Calibration
{
    public class LsArrayList<T> : ICollection<T>
    {
        /// <summary>
        /// Public so subclasses such as CuttingParamTableList can replace it.
        /// </summary>
        public ArrayList LsArray = new ArrayList();

        /// <summary>
        /// Read-only indexer; an index outside 0..Count-1 throws from ArrayList.
        /// </summary>
        public T this[int index]
        {
            get { return (T)LsArray[index]; }
        }

        /// <summary>
        /// Uses T's Equals; the shown model classes don't override it, so they match by reference.
        /// </summary>
        public bool Contains(T obj)
        {
            for (int i = 0; i < LsArray.Count; i++)
            {
                T da = (T)LsArray[i];
                if (obj.Equals(da))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes only the first matching element, then stops.
        /// </summary>
        public bool Remove(T obj)
        {
            bool ret = false;
            for (int i = 0; i < LsArray.Count; i++)
            {
                if ((((T)LsArray[i])).Equals(obj))
                {
                    LsArray.RemoveAt(i);
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        public void RemoveAt(int index)
        {
            LsArray.RemoveAt(index);
        }

        public int Count
        {
            get { return LsArray.Count; }
        }

        public void Add(T obj)
        {
            LsArray.Add(obj);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return new LsEnumerator<T>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new LsEnumerator<T>(this);
        }

        public void Clear()
        {
            LsArray.Clear();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {

        }

        public bool IsReadOnly
        {
            get { return false; }
        }


    }
}
