// Stand-in for the robot controller's PC API: a RAPID array value; indices start at 1 as in RAPID.
using System.Collections.Generic;
using System.Text;

namespace ABB.Robotics.Controllers.RapidDomain
{
    public class ArrayData : IRapidData
    {
        private readonly string _elementType;
        private readonly int[] _dims;
        private readonly IRapidData[] _items;

        internal ArrayData(string elementType, int[] dims)
        {
            _elementType = elementType;
            _dims = dims;
            int n = 1;
            foreach (int d in dims)
            {
                n *= d;
            }
            _items = new IRapidData[n];
            for (int i = 0; i < n; i++)
            {
                _items[i] = RapidValues.Create(elementType);
            }
        }

        public int Rank
        {
            get { return _dims.Length; }
        }

        public int Length
        {
            get { return _items.Length; }
        }

        public int GetLength(int dimension)
        {
            return _dims[dimension];
        }

        public IRapidData this[int index]
        {
            get { return _items[Offset(index)]; }
            set { _items[Offset(index)] = value; }
        }

        public IRapidData this[int index1, int index2]
        {
            get { return _items[Offset(index1, index2)]; }
            set { _items[Offset(index1, index2)] = value; }
        }

        internal IRapidData GetItem(int[] indices)
        {
            return _items[Offset(indices)];
        }

        internal void SetItem(int[] indices, IRapidData value)
        {
            _items[Offset(indices)] = value;
        }

        private int Offset(params int[] indices)
        {
            if (indices.Length != _dims.Length)
            {
                throw new GeneralException("Array of rank " + _dims.Length + " indexed with " + indices.Length + " indices");
            }
            int offset = 0;
            for (int i = 0; i < indices.Length; i++)
            {
                if (indices[i] < 1 || indices[i] > _dims[i])
                {
                    throw new GeneralException("Array index " + indices[i] + " out of bounds 1.." + _dims[i]);
                }
                offset = offset * _dims[i] + indices[i] - 1;
            }
            return offset;
        }

        public void FillFromString(string value)
        {
            int next = 0;
            Fill(value, 0, ref next);
        }

        private void Fill(string text, int dim, ref int next)
        {
            List<string> parts = RapidLiteral.SplitAggregate(text, _dims[dim]);
            foreach (string part in parts)
            {
                if (dim == _dims.Length - 1)
                {
                    IRapidData item = RapidValues.Create(_elementType);
                    item.FillFromString(part);
                    _items[next++] = item;
                }
                else
                {
                    Fill(part, dim + 1, ref next);
                }
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            int next = 0;
            Write(sb, 0, ref next);
            return sb.ToString();
        }

        private void Write(StringBuilder sb, int dim, ref int next)
        {
            sb.Append('[');
            for (int i = 0; i < _dims[dim]; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                if (dim == _dims.Length - 1)
                {
                    sb.Append(_items[next++].ToString());
                }
                else
                {
                    Write(sb, dim + 1, ref next);
                }
            }
            sb.Append(']');
        }
    }
}
