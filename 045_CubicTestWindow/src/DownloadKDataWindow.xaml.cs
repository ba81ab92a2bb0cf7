/*
 * Test window that loads its XAML by relative URI and exposes quotation queries as commands for
 * binding. Five dependency properties hold the entered symbol ID, the resolved symbol, the fetched
 * day lines and the date range. Each binds two-way by default and sends changes to
 * ControlBase.DefaultPropertyChangedCallback. QueryCommand reads SymbolID and the dates, resolves
 * the symbol through BusinessCenter.QuotationCenter and refills DayLines. GetDayLine and
 * GetMinuteLine fetch data for every future-type symbol over fixed ranges and keep none of it.
 * Each command property builds a new ControlCommand every time it is read.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Wizard;
using QHDAP;
using Cubic.Account;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Helpers;

namespace Cubic.TestWindow
{
    public class DownloadKDataWindow : WindowBase
    {
        /// <summary>
        /// All five properties share the same metadata: a null or current-time default, two-way
        /// binding by default, journaling, and the common ControlBase change callback.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(DownloadKDataWindow),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(DownloadKDataWindow),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty DayLinesProperty =
            DependencyProperty.Register("DayLines", typeof(ObservableCollection<DayLineItem>), typeof(DownloadKDataWindow),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// DateTime.Now is read once, when this static field is initialised, so every window
        /// defaults both dates to that moment rather than to its own creation time.
        /// </summary>
        public static readonly DependencyProperty BeginDateProperty =
            DependencyProperty.Register("BeginDate", typeof(DateTime), typeof(DownloadKDataWindow), new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof(DateTime), typeof(DownloadKDataWindow), new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string SymbolID
        {
            get { return (string)base.GetValue(SymbolIDProperty); }
            set { base.SetValue(SymbolIDProperty, value); }
        }

        public SymbolBase Symbol
        {
            get { return (SymbolBase)base.GetValue(SymbolProperty); }
            set { base.SetValue(SymbolProperty, value); }
        }

        public ObservableCollection<DayLineItem> DayLines
        {
            get { return (ObservableCollection<DayLineItem>)base.GetValue(DayLinesProperty); }
            set { base.SetValue(DayLinesProperty, value); }
        }

        public DateTime BeginDate
        {
            get { return (DateTime)base.GetValue(BeginDateProperty); }
            set { base.SetValue(BeginDateProperty, value); }
        }

        public DateTime EndDate
        {
            get { return (DateTime)base.GetValue(EndDateProperty); }
            set { base.SetValue(EndDateProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        public event PropertyChangedHandler SymbolChanged;

        public event PropertyChangedHandler DayLinesChanged;

        public event PropertyChangedHandler BeginDateChanged;

        public event PropertyChangedHandler EndDateChanged;

        public DownloadKDataWindow()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("DownloadKDataWindow.xaml", UriKind.Relative));
            // The collection is created per instance here rather than as the metadata default,
            // which would be one collection shared by every window; QueryCommand clears and fills
            // this instance.
            DayLines = new ObservableCollection<DayLineItem>();
        }

        public IControlCommand QueryCommand
        {
            get
            {
                return new ControlCommand(cc =>
                                              {
                                                  // A blank ID does nothing, and an unknown ID leaves
                                                  // Symbol and DayLines as they were.
                                                  if (string.IsNullOrWhiteSpace(SymbolID))
                                                      return;
                                                  SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                                                  if (symbol != null)
                                                  {
                                                      // Symbol is updated before the day lines are
                                                      // fetched, so it changes even when the fetch returns
                                                      // null and the old lines remain.
                                                      Symbol = symbol;
                                                      var dls = BusinessCenter.QuotationCenter.GetDayLine(symbol, BeginDate, EndDate);

                                                      if (dls != null)
                                                      {
                                                          // Items are added one at a time, so a bound list
                                                          // gets one notification for the Clear and one for
                                                          // each item.
                                                          DayLines.Clear();
                                                          foreach (var dayLineItem in dls)
                                                          {
                                                              DayLines.Add(dayLineItem);
                                                          }
                                                      }
                                                  }
                                              });
            }
        }

        public IControlCommand GetDayLine
        {
            get
            {
                return new ControlCommand(cc =>
                                              {
                                                  // The query is deferred: Count below enumerates
                                                  // AllSymbols once for the label, and the foreach
                                                  // enumerates it again.
                                                  var wzz = from yahoo in BusinessCenter.QuotationCenter.AllSymbols where yahoo.SymbolType == SymbolType.Future select yahoo;
                                                  // The ProcessTime scope, labelled with the symbol
                                                  // count, is disposed when the loop ends; each
                                                  // GetDayLine result is discarded, so the command
                                                  // only exercises the fetch.
                                                  using (new ProcessTime(string.Format("{0}只读数据", wzz.Count())))
                                                      foreach (SymbolBase symbolBase in wzz)
                                                      {
                                                          BusinessCenter.QuotationCenter.GetDayLine(symbolBase, new DateTime(2012, 1, 1),
                                                                                           new DateTime(2013, 12, 31));
                                                      }

                                              });
            }
        }

        public IControlCommand AddDayLine
        {
            get
            {
                return new ControlCommand(cc =>
                {
                });
            }
        }

        public IControlCommand DownloadMinuteLine
        {
            get
            {
                return new ControlCommand(cc =>
                {
                });
            }
        }

        public IControlCommand GetMinuteLine
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Same pattern as GetDayLine, fetching minute lines for every future-type
                    // symbol over a shorter fixed range; the results are not kept.
                    var wzz = from yahoo in BusinessCenter.QuotationCenter.AllSymbols where yahoo.SymbolType == SymbolType.Future select yahoo;
                    using (new ProcessTime(string.Format("{0}只读数据", wzz.Count())))
                        foreach (SymbolBase symbolBase in wzz)
                        {
                            var yy = BusinessCenter.QuotationCenter.GetMinuteLine(symbolBase, new DateTime(2013, 7, 10), new DateTime(2013, 7, 25));
                        }
                }
                    );


            }
        }
    }
}
