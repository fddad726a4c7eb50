/*
 * A typed list of image folder entries backed by an ArrayList; only Add puts entries in, so the
 * casting indexer always finds the folder type.
 */
using System;
using System.Collections;

namespace ProcessPac.ObjectLogic
{
	public class PpVcImageFileDirectoryList : ICollection, IEnumerable
	{
		private ArrayList _List = new ArrayList();

		public PpVcImageFileDirectoryList()
		{
		}

		public PpVcImageFileDirectory this[int index]
		{
			get
			{
				return (PpVcImageFileDirectory)_List[index];
			}
		}

		public void CopyTo(Array array, int index)
		{
			_List.CopyTo(array, index);
		}

		public int Count
		{
			get
			{
				return _List.Count;
			}
		}

		/// <summary>
		/// Returns the list itself and reports no synchronisation, so callers that share it across
		/// threads must lock on their own.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return this;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _List.GetEnumerator();
		}

		public void Add(PpVcImageFileDirectory newVcImageFileDirectory)
		{
			_List.Add(newVcImageFileDirectory);
		}

		public void Clear()
		{
			_List.Clear();
		}

		public void Sort()
		{
			// PpVcImageFileDirectory does not implement IComparable, so the folders are ordered
			// by Name with a comparer.
			_List.Sort(System.Collections.Generic.Comparer<PpVcImageFileDirectory>.Create((a, b) => string.Compare(a.Name, b.Name)));
		}
	}
}
