/*
 * Stores named ranges in a dictionary keyed by name; looking up an unknown name gives null rather
 * than an exception.
 */
using System.Collections;
using System.Collections.Generic;

namespace Galnevik.SpreadsheetInterop
{
    public class NamedRangeCollection : IEnumerable<NamedRange>
    {

        Dictionary<string, NamedRange> rangeDic;

        public NamedRangeCollection()
        {
            rangeDic = new Dictionary<string, NamedRange>();
        }

        public NamedRange this[string key]
        {
            get
            {
                if (rangeDic.ContainsKey(key))
                {
                    return rangeDic[key];
                }
                else
                {
                    return null;
                }
            }
            // Uses Dictionary.Add, so assigning to a key that is already present throws instead of
            // replacing, and the key need not equal value.Name.
            set
            {
                rangeDic.Add(key, value);
            }
        }

        public bool Contains(string name)
        {
            return rangeDic.ContainsKey(name);
        }

        public void Add(NamedRange range)
        {
            rangeDic.Add(range.Name, range);
        }

        #region IEnumerable<NamedRange> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Copies the values into a list first, so the collection can change while a caller
        /// enumerates; order follows the dictionary.
        /// </summary>
        public IEnumerator<NamedRange> GetEnumerator()
        {
            var list = new List<NamedRange>(rangeDic.Values);

            return list.GetEnumerator();
        }

        #endregion
    }
}
