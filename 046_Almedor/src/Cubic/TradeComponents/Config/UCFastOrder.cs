using System.Xml.Serialization;
using QuadeRia.Common.Utils;
using System.ComponentModel;

namespace Cubic.TradeComponents.Config
{
    /// <summary>
    /// Window-level fast-order configuration that groups four setting nodes and three flags; the
    /// subclasses differ only in the random-split quantity bounds they report.
    /// </summary>
    public class UCFastOrder:WindowNode
    {
        public GeneralSetting GeneralSetting{get;set;}

        public SplitSetting SplitSetting { get; set; }

        public TileOrderSetting TileOrderSetting { get; set; }

        public TouchedOrderSetting TouchedOrderSetting { get; set; }

        [DefaultValue(false)]
        public bool IsFixed { get; set; }

        /// <summary>
        /// DefaultValue is metadata for serializers and designers, not an initializer, so a new
        /// instance still holds the C# default false in each bool here, IsConfirm included.
        /// </summary>
        [DefaultValue(false)]
        public bool IsReal { get; set; }

        [DefaultValue(true)]
        public bool IsConfirm { get; set; }

        /// <summary>
        /// The base reports 0 for both bounds; each shown override returns a pair whose minimum
        /// does not exceed its maximum.
        /// </summary>
        internal virtual int GetDefaultRandomSplitMaxQty() { return 0; }
        internal virtual int GetDefaultRandomSplitMinQty() { return 0; }
    }

    public class SUCFastOrder : UCFastOrder
    {
        /// <summary>
        /// Range 100 to 1000000, far wider than the 1 to 100 of the other two subclasses.
        /// </summary>
        internal override int GetDefaultRandomSplitMaxQty() { return 1000000; }
        internal override int GetDefaultRandomSplitMinQty() { return 100; }
    }

    public class FUCFastOrder : UCFastOrder
    {
        internal override int GetDefaultRandomSplitMaxQty() { return 100; }
        internal override int GetDefaultRandomSplitMinQty() { return 1; }
    }

   public class OUCFastOrder : UCFastOrder
    {
       internal override int GetDefaultRandomSplitMaxQty() { return 100; }
       internal override int GetDefaultRandomSplitMinQty() { return 1; }
    }


   public class GeneralSetting : ConfigNode
   {
       public int PromptPriceMode { get; set; }
   }

    public class SplitSetting : ConfigNode
    {
        [DefaultValue(false)]
        public bool IsAutoSplit { get; set; }

        [DefaultValue(0)]
        public int SplitStrategy { get; set; }

        [DefaultValue(0)]
        public int AutoSplitQty { get; set; }

        /// <summary>
        /// The declared default int.MinValue lies outside every range the GetDefaultRandomSplit
        /// methods return.
        /// </summary>
        [DefaultValue(int.MinValue)]
        public int RandomSplitMinQty { get; set; }

        [DefaultValue(int.MinValue)]
        public int RandomSplitMaxQty { get; set; }

        [DefaultValue(0)]
        public int RandomSplitType { get; set; }
    }

    public class TileOrderSetting : ConfigNode
    {
        [DefaultValue(false)]
        public bool IsTilePriceOrder { get; set; }

        /// <summary>
        /// Unlike the flag, TileInterval and TileTicks carry no DefaultValue, so a serializer
        /// honoring that attribute emits them even when zero.
        /// </summary>
        public int TileInterval { get; set; }

        public int TileTicks { get; set; }
    }

    public class TouchedOrderSetting : ConfigNode
    {
        public int TouchedPriceOrderMode { get; set; }

        public int TouchedTicks { get; set; }
    }
}
