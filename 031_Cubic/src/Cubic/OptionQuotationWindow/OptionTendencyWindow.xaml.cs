/*
 * Hosts a chart component for one option symbol and keeps it in step with the window's SymbolId.
 * The constructor builds the chart and hooks SymbolIdChanged. On first activation the window takes
 * a symbol from Parameters, or falls back to GlobalContext.DefaultOptionCode. Each SymbolId change
 * pushes the id into the chart and resolves Symbol through the quotation center. OnTrigger drops
 * incoming SymbolID triggers for known non-option symbols, and two commands open related option
 * windows from this one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using Cubic.Business;
using Cubic.Quotation;
using QuadeRia.Common.Helpers;
using Cubic.QuotationComponents;

namespace Cubic.OptionQuotationWindow
{
    public class OptionTendencyWindow : Cubic.Wizard.WindowBase
    {
        #region Constructor

        public OptionTendencyWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionTendencyWindow.xaml", UriKind.Relative));

            #region FrameContent

            #region Tendency

            // The chart is created once here and exposed both as PQuotationTendency and as
            // FrameContent, so both names refer to the same object until OnDispose clears
            // FrameContent.
            PQuotationTendency = new Cubic.QuotationComponents.AllChartCompotent();
            FrameContent = PQuotationTendency;            

            #endregion

            #endregion

            // Hooked before any SymbolId is assigned, so the parameter-supplied or default id set
            // in OnFirstActived is routed through this handler.
            SymbolIdChanged += new PropertyChangedHandler(OptionTendencyWindow_SymbolIdChanged);
        }
        
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // The handler is also called once by hand right after subscribing, so a Parameters
            // value already set before activation is consumed. It runs before the default check
            // below, so a passed id wins over DefaultOptionCode.
            ParametersChanged += new PropertyChangedHandler(OptionTendencyWindow_ParametersChanged);
            OptionTendencyWindow_ParametersChanged();

            if (string.IsNullOrWhiteSpace(this.SymbolId) == true)
                SymbolId = GlobalContext.DefaultOptionCode;

        }

        void OptionTendencyWindow_SymbolIdChanged()
        {
            // An empty id clears Symbol but leaves the chart's current SymbolId as it was.
            if (string.IsNullOrWhiteSpace(SymbolId) == true)
            {
                Symbol = null;
                return;
            }
            PQuotationTendency.SymbolId = SymbolId;
            Symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolId);
        }


        void OptionTendencyWindow_ParametersChanged()
        {
            // Parameters is treated as a one-shot symbol id: it is copied into SymbolId and then
            // cleared, so the same value is not applied again later.
            if (string.IsNullOrWhiteSpace(Parameters) == false)
            {
                SymbolId = Parameters;
                Parameters = null;
            }
        }
        #endregion

        #region Property

        public static readonly DependencyProperty SymbolIdProperty =
            DependencyProperty.Register("SymbolId",
                                        typeof(string),
                                        typeof(OptionTendencyWindow),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Uses the same "SymbolID" name that OnTrigger checks for.
        /// </summary>
        [AutoTrigger("SymbolID", AutoTriggerMode.OneWayToSource)]
        public string SymbolId
        {
            get { return (string)GetValue(SymbolIdProperty); }
            set { SetValue(SymbolIdProperty, value); }
        }

        public event PropertyChangedHandler SymbolIdChanged;

        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol",
                                        typeof(SymbolBase),
                                        typeof(OptionTendencyWindow),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));

        public SymbolBase Symbol
        { 
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }

        #region FrameContent

        #region

        /// <summary>
        /// Plain field rather than a dependency property; the setter raises OnPropertyChanged so
        /// bindings to FrameContent refresh.
        /// </summary>
        private WindowBase frameContent;
        public WindowBase FrameContent
        {
            get { return frameContent; }
            set
            {
                frameContent = value;
                OnPropertyChanged("FrameContent");
            }
        }
        #endregion

        #endregion


        #endregion
        

        #region Dispose

        public override void OnDispose()
        {
            // The chart is disposed before FrameContent is cleared and before base disposal; the
            // null check covers PQuotationTendency having been set to null through its public
            // setter.
            if (PQuotationTendency != null)
                PQuotationTendency.OnDispose();
            FrameContent = null;
            base.OnDispose();
        }

        #endregion

        #region OnTrigger
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            // Only SymbolID triggers whose id resolves to a non-option symbol are swallowed. Ids
            // GetSymbol cannot resolve, and every other trigger name, go on to the base. For
            // example, a stock id is ignored, while an option id or an unknown id passes through.
            if (name == "SymbolID" && value != null)
            {
                SymbolBase symbolBase = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symbolBase != null && symbolBase.SymbolType != SymbolType.Option)
                    return;
            }
            base.OnTrigger(source, name, value);
        }

        #endregion

        #region Command

        public IControlCommand OptionKnockDetail
        {
            get
            {
                string ControlCommandName = "OptionKnockDetail";
                // A new ControlCommand is built on every read of this property. The action reads
                // SymbolId when it runs, not when the command is created.
                return new ControlCommand(cc =>
                {
                    // The current SymbolId is passed both as the creation argument and as the new
                    // window's Parameters.
                    WindowBase windowBase = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.
                    MKTOptionDetail, SymbolId, false);
                    if (windowBase != null)
                    {
                        windowBase.Parameters = string.Format("{0}", SymbolId);
                        windowBase.Caption = "期权明细";
                        windowBase.Show(this.Window);
                    }                    
                }, null, false, ControlCommandName);
            }
        }

        public IControlCommand OptionQuotation
        {
            get
            {
                string ControlCommandName = "OptionQuotation";
                return new ControlCommand(cc =>
                {
                    // Unlike OptionKnockDetail, no symbol and no Parameters are passed to the
                    // opened window.
                    WindowBase windowBase = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.
                    MKTOptionQuotation, null, false);
                    if (windowBase != null)
                    {
                        windowBase.Show(this.Window);
                    }
                }, null, false, ControlCommandName);
            }
        }

        #endregion

        /// <summary>
        /// Set in the constructor; OnDispose tolerates it being null.
        /// </summary>
        public AllChartCompotent PQuotationTendency { get; set; }
    }
}
