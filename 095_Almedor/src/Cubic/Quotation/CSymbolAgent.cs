/*
 * Declares Add/Delete change kinds, New/Update kinds for PVA updates, and the callback an
 * asynchronous chart query invokes on completion, with an optional error.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BLToolkit.Data;

namespace Cubic.Quotation
{
    public enum ChangeType : int
    {
        Add,
        Delete
    }

    public enum PVAUpdateType : int
    {
        New,
        Update
    }

    /// <summary>
    /// 图表查询完成回调，图表查询是异步请求，这是完成后回调
    /// </summary>
    public delegate void ChartCallback(ChartResponse response, Exception err = null);
}
