/*
 * Maps each key to a list of values kept in insertion order, creating the list on the first Add
 * for that key. Lookups return the stored list itself, and a lookup for an unknown key leaves the
 * caller's reference untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SWD_GUI
{
    internal class MultiDict<TKey, TValue>
    {
        private Dictionary<TKey, List<TValue>> _data = new Dictionary<TKey, List<TValue>>();

        public void Add(TKey k, TValue v)
        {
            if (_data.ContainsKey(k))
            {
                _data[k].Add(v);
            }
            else
            {
                _data.Add(k, new List<TValue>());
                _data[k].Add(v);
            }
        }

        /// <summary>
        /// Index 0 is the earliest value added for the key; an unknown key is ignored.
        /// </summary>
        public void RemoveOldest(TKey k)
        {
            if (_data.ContainsKey(k))
            {
                _data[k].RemoveAt(0); // remove the oldest one in list
            }
        }

        public void getDebugList(TKey k, ref List<TValue> listout)
        {
            if (_data.ContainsKey(k))
            {
                listout = _data[k];
            }
        }

        /// <summary>
        /// Appends only when TValue is string; for any other type, or an unknown key, the list box
        /// is left unchanged.
        /// </summary>
        public void outDebugList(TKey k, ref ListBox listBox)
        {
            if (_data.ContainsKey(k))
                if (typeof(TValue).Equals(typeof(string)))
                    foreach (var item in _data[k])
                    {
                        listBox.Items.Add(item);
                    }
        }

        /// <summary>
        /// Removes every key, so getDebugList afterwards leaves its argument unchanged; lists
        /// handed out earlier keep their contents.
        /// </summary>
        internal void ClearAll()
        {
            _data.Clear();
        }
    }
}
