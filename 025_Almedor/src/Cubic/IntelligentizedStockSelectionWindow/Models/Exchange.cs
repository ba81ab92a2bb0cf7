/*
 * Bit flags choosing which exchanges to include: All combines both bits (1 | 2 = 3), and Display
 * attributes supply the UI labels.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Cubic.IntelligentizedStockSelectionWindow.Models
{
    [Flags]
    public enum Exchange
    { 
        [Display(Name="上海")]
        Shanghai = 1,
        [Display(Name = "深圳")]
        Shenzhen = 1 << 1,
        [Display(Name = "全部")]
        All = Shanghai | Shenzhen,
    }
}
