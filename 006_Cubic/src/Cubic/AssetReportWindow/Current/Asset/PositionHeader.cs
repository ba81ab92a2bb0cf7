/*
 * Ordered list of name and value pairs shown above an exported position table. Duplicate names are
 * kept, and enumeration returns pairs in insertion order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Cubic.AssetReportWindow.Current.Asset
{
    internal sealed class PositionHeader : IEnumerable<Tuple<string, object>>
    {
        internal int InfoCount
        {
            get { return Info.Count; }
        }

        private readonly List<Tuple<string, object>> Info = new List<Tuple<string, object>>();

        internal PositionHeader()
        {

        }

        internal void AddItem(string name, object value)
        {
            Info.Add(new Tuple<string, object>(name, value));
        }

        internal void Clear()
        {
            Info.Clear();
        }

        public IEnumerator<Tuple<string, object>> GetEnumerator()
        {
            return Info.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Info.GetEnumerator();
        }

        /// <summary>
        /// Joins each name directly to its value with commas between pairs, e.g. ("A", 1) and ("B",
        /// 2) give "A1,B2".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in Info)
            {
                sb.Append(string.Format("{0}{1},", item.Item1, item.Item2));
            }
            // Removes the trailing comma; an empty header yields an empty string.
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();
        }
    }
}
