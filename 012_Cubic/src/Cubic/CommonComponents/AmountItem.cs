/*
 * Keeps a fixed table of six ratio choices, keyed 0 to 5, and wraps one amount setting. With
 * AmountType 0 the Value is a key into that table; with any other type it is a plain quantity. The
 * constructor picks the text to show, and Calculate turns a quantity into a share of it by
 * dividing by the ratio key. The static constructor must fill RatioItems before it builds
 * AllRatioItems, because AllRatioItems is derived from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common;
using System.Collections.ObjectModel;

namespace Cubic.CommonComponents
{
    public class AmountItem
    {
        //交易为股票或基金时,保存常用比例下拉项第一项为0:"0";第二项为1:"全"
        private static readonly Dictionary<long, Tuple<long, string>> RatioItems;
        
        /// <summary>
        /// 比例项值对
        /// </summary>
        internal static readonly ReadOnlyCollection<Tuple<long, string>> AllRatioItems;

        /// <summary>
        /// 构造常用比例
        /// </summary>
        static AmountItem()
        {
            RatioItems = new Dictionary<long, Tuple<long, string>>();
            RatioItems[0] = new Tuple<long, string>(0, "0");
            RatioItems[1] = new Tuple<long, string>(1, "全");
            RatioItems[2] = new Tuple<long, string>(2, "1/2");
            RatioItems[3] = new Tuple<long, string>(3, "1/3");
            RatioItems[4] = new Tuple<long, string>(4, "1/4");
            RatioItems[5] = new Tuple<long, string>(5, "1/5");

            // The values are sorted by key, so a bound list shows 0, 全, 1/2, 1/3, 1/4, 1/5
            // whatever order the dictionary gives.
            AllRatioItems = RatioItems.Values.OrderBy(x => x.Item1).ToList().AsReadOnly();
        }
        /// <summary>
        /// This stays null when AmountType is 0 and Value is not one of the keys 0 to 5.
        /// </summary>
        public string DisplayValue { get; private set; }

        internal readonly int AmountType;
        internal readonly long Value;

        //保存AmountItem(int amounttype, long value) 
        internal AmountItem(int amounttype, long value)
        {
            this.AmountType = amounttype;
            this.Value = value;
            //amounttype为0时Value使用常用的比例
            if (this.AmountType == 0)
            {
                Tuple<long, string> valueTuple;
                if (RatioItems.TryGetValue(this.Value, out valueTuple))
                {
                    this.DisplayValue = valueTuple.Item2;
                }
                return;
            }
            else
            {
                // Integer division drops the remainder: 25000 shows as "2万" and 15999 as "1万",
                // while 9999 shows as "9999".
                if (this.Value >= 10000)
                {
                    //大于一万写成多少万
                    this.DisplayValue = (this.Value / 10000).ToString() + "万";
                }
                else
                {
                    //小于一万直接写
                    this.DisplayValue = this.Value.ToString(); 
                }
            }
        }

        //按比例计算数量
        internal long Calculate(long qty)
        {
            long amount = 0;
            Tuple<long, string> valueTuple;
            // A nonzero result needs all three conditions: ratio mode, a positive qty and a known
            // key. Otherwise the method returns 0.
            if (this.AmountType == 0 && qty > 0 && RatioItems.TryGetValue(this.Value, out valueTuple))
            {
                    // Key 0 ("0") returns 0 rather than dividing by zero. Any other key divides
                    // qty by the key and rounds to a whole number: key 1 gives qty itself, and key
                    // 3 with qty 10 gives 3.33, which rounds to 3.
                    amount = valueTuple.Item1 == 0 ? 0 : (long)Math.Round((double)((ExDouble)qty / (ExDouble)valueTuple.Item1), 0);
                
            }

            return amount;
        }
    }
}
