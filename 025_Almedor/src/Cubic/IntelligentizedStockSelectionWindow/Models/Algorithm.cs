/*
 * Describes one stock-selection algorithm by title, description, ID and type ID. Equality and
 * hashing use ID and TypeID, and its kind is derived from the exact title text.
 */
using System;

namespace Cubic.IntelligentizedStockSelectionWindow.Models
{
    public class Algorithm
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public int ID { get; set; }
        public int TypeID { get; set; }
        /// <summary>
        /// Matches Title exactly against four fixed titles. Any other title, including null, gives
        /// Unknown, because a switch on a null string matches no case.
        /// </summary>
        public AlgorithmEnum AlgorithmEnum
        {
            get
            {
                switch (Title)
                {
                    case "日线股价":
                        return AlgorithmEnum.Daily;
                    case "分线股价":
                        return AlgorithmEnum.Minute;
                    case "当日股价":
                        return AlgorithmEnum.Today;
                    case "K线区间":
                        return AlgorithmEnum.KLine;
                }
                return AlgorithmEnum.Unknown;
            }
        }

        /// <summary>
        /// Controls without a template show the title; a null Title gives null.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }

        /// <summary>
        /// Hash code is derived from ID and TypeID, matching Equals, so equal instances
        /// hash alike in hashed collections.
        /// </summary>
        public override int GetHashCode()
        {
            return unchecked((ID * 397) ^ TypeID);
        }

        /// <summary>
        /// Reference equality is checked first, then ID and TypeID. Title and Description are
        /// ignored, so {ID=1, TypeID=1, Title="a"} equals {ID=1, TypeID=1, Title="b"}.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(base.Equals(obj))
            {
                return true;
            }

            var other = obj as Algorithm;
            if(other == null)
            {
                return false;
            }

            if(other.ID == this.ID && other.TypeID == this.TypeID)
            {
                return true;
            }

            return false;
        }
    }
}
