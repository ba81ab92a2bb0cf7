/*
 * A window that lists order records for one account, limited to general and touch orders and, when
 * a symbol is set, to that symbol. The constructor loads the XAML and gives QueryFunc to a
 * RecordQueryTool as its record predicate. On first activation it picks a template from the symbol
 * type, looks up the account by InternalAcctId, requests its records and binds the tool's
 * RecordList. Symbol and InternalAcctId therefore need to be set before the window first
 * activates, and OnDispose releases the tool.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Cubic.Wizard;
using Cubic.Trade;
using Cubic.Quotation;
using Cubic.Business;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Trade.Tools;

namespace Cubic.TradeComponents
{
    /// <summary>
    /// 快速下单界面
    /// </summary>
    public class FastOrderErrorInfoWin : WindowBase
    {
        #region DependencyProperty
        
        public static readonly DependencyProperty RecordListProperty = DependencyProperty.Register("RecordList", typeof(ObservableCollection<OrderRecordBase>), typeof(FastOrderErrorInfoWin), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(FastOrderErrorInfoWin), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Public
        public ObservableCollection<OrderRecordBase> RecordList { get { return (ObservableCollection<OrderRecordBase>)GetValue(RecordListProperty); } set { SetValue(RecordListProperty, value); } }
        public event PropertyChangedHandler RecordListChanged;
        public SymbolBase Symbol { get { return (SymbolBase)GetValue(SymbolProperty); } set { SetValue(SymbolProperty, value); } }
        public event PropertyChangedHandler SymbolChanged;
        public long InternalAcctId { get; set; }
        #endregion

        #region Private

        private RecordQueryTool TradeQueryTool;
        #endregion

        #region 构造函数
        public FastOrderErrorInfoWin()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("FastOrderErrorInfoWin.xaml", UriKind.Relative));
            // In design mode or off the main thread the tool is never built and stays null, which
            // the null check in OnDispose allows for.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            TradeQueryTool = new RecordQueryTool(QueryFunc);
        }
        #endregion

        #region 重载
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // Only a future symbol gets FTemplate; any other symbol type, or no symbol at all,
            // falls back to STemplate.
            if (Symbol != null)
            {
                if (Symbol.SymbolType == SymbolType.Future)
                {
                    TemplateKey = "FTemplate";
                }
                else
                {
                    TemplateKey = "STemplate";
                }
            }
            else
            {
                TemplateKey = "STemplate";
            }

            AcctIDBase account = BusinessCenter.TradeCenter.GetAcctID(InternalAcctId);
            // If no account matches InternalAcctId, nothing is requested and RecordList keeps its
            // previous value, null by default.
            if (account != null)
            {
                TradeQueryTool.Request(account);
                RecordList = TradeQueryTool.RecordList;
            }
        }

        public override void OnDispose()
        {
            base.OnDispose();
            if (TradeQueryTool != null)
            {
                TradeQueryTool.Dispose();
                // Clearing the field makes a second OnDispose call skip disposing the tool again.
                TradeQueryTool = null;
            }
        }
        #endregion

        private bool QueryFunc(OrderRecordBase orb)
        {
            // A null record is always rejected.
            bool b = false;
            if (orb != null)
            {
                if (Symbol == null)
                {
                    // With no symbol, only the order mode counts: a TouchOrder for any stock code
                    // on any exchange passes.
                    b = (orb.OrderMode == (int)OrderMode.GeneralOrder) || (orb.OrderMode == (int)OrderMode.TouchOrder);
                }
                else
                {
                    // With a symbol, the stock code and exchange must both equal the symbol's, so
                    // the same code on another exchange is rejected.
                    b = orb.StkId == Symbol.Code && orb.ExchID == Symbol.ExchID && ((orb.OrderMode == (int)OrderMode.GeneralOrder) || (orb.OrderMode == (int)OrderMode.TouchOrder));
                }
            }
            return b;
        }

    }
}
