/*
 * Lets the user tick which of a caller-supplied set of SelfStockGroup items to keep, and returns
 * the ticked ones in Result. The caller puts groups in the public stockgroups list before the
 * window is first activated. OnFirstActived then wraps each group in a SelectSelfGroup row that
 * starts ticked, matching AllSelect's default of true. Changing AllSelect pushes its value onto
 * every row. The OK command copies the ticked rows' groups into Result and sets IsSuccess before
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.Quotation;
using Cubic.Wizard;

namespace Cubic.Business
{
    public class SelfStockGroupList : WindowBase
    {
        #region 依赖属性


        public ObservableCollection<SelectSelfGroup> SelfGroups
        {
            get { return (ObservableCollection<SelectSelfGroup>)GetValue(SelfGroupsProperty); }
            set { SetValue(SelfGroupsProperty, value); }
        }
        public static readonly DependencyProperty SelfGroupsProperty =
            DependencyProperty.Register("SelfGroups", typeof(ObservableCollection<SelectSelfGroup>), typeof(SelfStockGroupList),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Select-all toggle. Its handler overwrites every row's IsSelect, so individual ticks made
        /// earlier are lost whenever it changes.
        /// </summary>
        public bool AllSelect
        {
            get { return (bool)GetValue(AllSelectProperty); }
            set { SetValue(AllSelectProperty, value); }
        }
        public static readonly DependencyProperty AllSelectProperty =

            DependencyProperty.Register("AllSelect", typeof(bool), typeof(SelfStockGroupList),

                new FrameworkPropertyMetadata(true,

                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |

                    FrameworkPropertyMetadataOptions.Journal,

                    ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler AllSelectChanged;
        public bool IsSuccess { get; private set; }


        /// <summary>
        /// Receives the groups chosen on OK, in SelfGroups order. It is non-null and empty from
        /// construction.
        /// </summary>
        public List<SelfStockGroup> Result
        {
            get { return (List<SelfStockGroup>)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }
        public static readonly DependencyProperty ResultProperty =
            DependencyProperty.Register("Result", typeof(List<SelfStockGroup>), typeof(SelfStockGroupList),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));


        #endregion
        /// <summary>
        /// Input list, read only by OnFirstActived. If it is null or empty, no rows are created.
        /// </summary>
        public List<SelfStockGroup> stockgroups = new List<SelfStockGroup>();

        public SelfStockGroupList()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("SelfStockList.xaml", UriKind.Relative));
            this.Result = new List<SelfStockGroup>();
            SelfGroups = new ObservableCollection<SelectSelfGroup>();
            this.IsSuccess = false;
            // Keeps the row ticks in step with the select-all box whenever AllSelectChanged is
            // raised.
            AllSelectChanged+=new PropertyChangedHandler(SelfStockGroupList_AllSelectChanged);
        }

        void SelfStockGroupList_AllSelectChanged()
        {
            foreach (var item in SelfGroups)
            {
                item.IsSelect = AllSelect;
            }
        }

        protected override void OnFirstActived()
        {

            base.OnFirstActived();

            if (this.stockgroups!=null)
            {
                // Each group becomes one ticked row. For example, three input groups give three
                // ticked rows, and pressing OK without changes puts all three into Result.
                this.stockgroups.ForEach(x=> {

                    this.SelfGroups.Add(new SelectSelfGroup()
                    {
                        IsSelect=true,
                        Group=x
                    });

                });
                
            }

        }
        #region 用户命令
        /// <summary>
        /// 确定按钮被点击命令

        /// </summary>
        public IControlCommand OKButtonCommand
        {
            get
            {
                const string key = "OKButtonCommand";
                return new ControlCommand(cc =>
                {
                    foreach (SelectSelfGroup item in this.SelfGroups)
                    {
                        // Null rows and unticked rows are skipped. For example, unticking the
                        // second of three rows leaves Result holding the first and third groups.
                        if (item != null && item.IsSelect)
                        {
                            this.Result.Add(item.Group);
                            
                        }
                    }
                    // Without a host Window, Result is still filled, but IsSuccess stays false and
                    // nothing closes.
                    if (this.Window != null)
                    {
                        this.IsSuccess = true;
                        this.Window.Close();
                    }
                }, null, false, key);
            }
        }
        #endregion
    }
}
