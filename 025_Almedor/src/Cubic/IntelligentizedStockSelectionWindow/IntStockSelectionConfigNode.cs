/*
 * Settings classes grouping stock query filters, favourite algorithm IDs and two lists of line
 * entries under one window-level node; every class is a property bag deriving from the library's
 * WindowNode or ConfigNode.
 */
using System.Collections.Generic;
using System.ComponentModel;

using QuadeRia.Common.Utils;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    public class IntStockSelectionSettings : WindowNode
    {
        public IntStockSelectionQueryParameters IntStockSelectionQueryParameters { get; set; }
        public MyFavoriteAlgorithmIDs MyFavoriteAlgorithmIDs { get; set; }
        public PredefinedLines PredefinedLines { get; set; }
        public CustomizedLines CustomizedLines { get; set; }
    }

    /// <summary>
    /// DefaultValue attributes are metadata only and do not assign values, so a new instance starts
    /// with Exchange 0 and StockTypes null unless whatever loads it applies them.
    /// </summary>
    public class IntStockSelectionQueryParameters : ConfigNode
    {
        [DefaultValue(3)]
        public int Exchange { get; set; }
        [DefaultValue("A0")]
        public string StockTypes { get; set; }
        /// <summary>
        /// Each bound is a flag plus a nullable value, so a value can stay stored while inactive;
        /// consumers should check the flag before reading the value.
        /// </summary>
        [DefaultValue(false)]
        public bool IsMinPriceActive { get; set; }
        [DefaultValue(null)]
        public double? MinPrice { get; set; }
        [DefaultValue(false)]
        public bool IsMaxPriceActive { get; set; }
        [DefaultValue(null)]
        public double? MaxPrice { get; set; }
        [DefaultValue(false)]
        public bool IsMinTotalMktKnockAmtActive { get; set; }
        [DefaultValue(null)]
        public double? MinTotalMktKnockAmtMillion { get; set; }
        [DefaultValue(false)]
        public bool IsMaxTotalMktKnockAmtActive { get; set; }
        [DefaultValue(null)]
        public double? MaxTotalMktKnockAmtMillion { get; set; }
        [DefaultValue(false)]
        public bool IsMinTotalMktKnockQtyActive { get; set; }
        [DefaultValue(null)]
        public long? MinTotalMktKnockQty { get; set; }
        [DefaultValue(false)]
        public bool IsMaxTotalMktKnockQtyActive { get; set; }
        [DefaultValue(null)]
        public long? MaxTotalMktKnockQty { get; set; }
    }

    public class MyFavoriteAlgorithmIDs : ConfigNode
    {
        /// <summary>
        /// The list is not initialised here and stays null until assigned.
        /// </summary>
        public List<AlgorithmID> Items { get; set; }
    }

    public class PredefinedLines : ConfigNode
    {
        public List<LineInfo> Items { get; set; }
    }

    public class CustomizedLines : ConfigNode
    {
        public List<LineInfo> Items { get; set; }
    }

    public class AlgorithmID : ConfigNode
    {
        public int ID { get; set; }
    }

    public class LineInfo : ConfigNode
    {
        public string PointsString { get; set; }
    }
}
