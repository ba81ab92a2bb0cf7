/*
 * Sends the common query named by QueryCode and hands its answer to a bound ResultMessage.
 * QueryCommand builds a QRYCommonQueryREQ and adds ThirdSystemId as a dynamic field only when one
 * is set. It then raises IsQuerying and sends the request through RequestCenter with a callback.
 * The callback is moved onto the UI dispatcher, where it clears IsQuerying and stores the answer.
 * IsQuerying is the only guard against overlapping queries.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using Cubic.GlobalInfo;
using Protocol;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// Query bar of CommonQuery (element "queryCondition"): QueryCommand sends the common query
    /// QueryCode for ThirdSystemId and puts the answer in ResultMessage. IsQuerying is true while
    /// the answer is awaited.
    /// </summary>
    public class QueryCondition : ContentControl
    {
        public static readonly DependencyProperty QueryCodeProperty = DependencyProperty.Register("QueryCode", typeof(string), typeof(QueryCondition));
        public static readonly DependencyProperty ThirdSystemIdProperty = DependencyProperty.Register("ThirdSystemId", typeof(string), typeof(QueryCondition));
        /// <summary>
        /// ResultMessage binds two-way by default, so the answer set here flows back to the bound
        /// source without Mode=TwoWay in XAML.
        /// </summary>
        public static readonly DependencyProperty ResultMessageProperty = DependencyProperty.Register("ResultMessage", typeof(QRYCommonQueryANS), typeof(QueryCondition),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty IsQueryingProperty = DependencyProperty.Register("IsQuerying", typeof(bool), typeof(QueryCondition));

        public string QueryCode
        {
            get { return (string)GetValue(QueryCodeProperty); }
            set { SetValue(QueryCodeProperty, value); }
        }

        public string ThirdSystemId
        {
            get { return (string)GetValue(ThirdSystemIdProperty); }
            set { SetValue(ThirdSystemIdProperty, value); }
        }

        public QRYCommonQueryANS ResultMessage
        {
            get { return (QRYCommonQueryANS)GetValue(ResultMessageProperty); }
            set { SetValue(ResultMessageProperty, value); }
        }

        public bool IsQuerying
        {
            get { return (bool)GetValue(IsQueryingProperty); }
            set { SetValue(IsQueryingProperty, value); }
        }

        public ICommand QueryCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // A press while an answer is awaited, or with no query code, does nothing, so
                    // repeated clicks send a single request.
                    if (IsQuerying || string.IsNullOrEmpty(QueryCode)) return;
                    var request = new QRYCommonQueryREQ();
                    request.QueryCode = QueryCode;
                    request.DynamicComponent = new QUABETRO.DynamicComponent();
                    // Without a ThirdSystemId the dynamic component goes out empty instead of
                    // carrying an empty field.
                    if (!string.IsNullOrEmpty(ThirdSystemId))
                    {
                        request.DynamicComponent.SetValue(FieldNumbers.ThirdSystemId, ThirdSystemId);
                    }
                    IsQuerying = true;
                    // The callback may run off the UI thread, so it is marshalled through the
                    // dispatcher before touching dependency properties, which only their owning
                    // thread may set.
                    RequestCenter.ReqCenter.Request<QRYCommonQueryANS>(request, ans => CommonDispatcher.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        // A query abandoned meanwhile (tab switched) drops its late answer.
                        if (!IsQuerying) return;
                        // IsQuerying is cleared before ResultMessage is set, so code reacting to
                        // the new result already sees the bar ready for another query.
                        IsQuerying = false;
                        ResultMessage = ans;
                    })));
                });
            }
        }
    }
}
