/*
 * Backs a trade-information query window whose view is chosen by a one-letter market flag: 'S',
 * 'F', 'C' or 'O'. On first activation the window hooks its flag and search-type change events and
 * runs both handlers once. The search type picks the flag, from the user's products when the type
 * is All, and the flag moves SelectedIndex into that market's block of five indices. The export
 * command builds one Excel package and asks each descendant element implementing the flag's export
 * interface to add its sheets. State lives in dependency properties that bind two-way by default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.Wizard;
using System.Windows;
using System.Windows.Controls;
using Cubic.Business;
using Cubic.Trade;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.IO;
using OfficeOpenXml;
using Cubic.GlobalInfo;
//交易信息查询

namespace Cubic.DiyComponents
{    
    public partial class TradeInquire : WindowBase
    {
        public TradeInquire( )
        {
            // The XAML is loaded before both early returns, so designer and off-thread instances
            // still get their visual tree.
            XamlHelper.InitializeComponent( this);

            if (ViewHelper.IsInDesignMode) { return; };

            if (!ApplicaionHelper.IsInMainThread)//只有在主线程里面才可以这样初始化，否则会抛出异常
            {
                return;
            };

            
        }
        /// <summary>
        /// Wiring runs here on first activation rather than in the constructor. Both handlers are
        /// also called directly after subscribing, so the current property values take effect even
        /// if no change event fires.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // Subscribing to SFFlagChanged before the search-type handler runs means any
            // SFFlagChanged raised by that handler's SFFlag assignments reaches
            // TradeInquire_SFFlagChanged.
            this.SFFlagChanged += new PropertyChangedHandler(TradeInquire_SFFlagChanged);
            TradeInquire_SFFlagChanged();
            this.UCSerachTypeChanged += new PropertyChangedHandler(TradeInquire_UCSerachTypeChanged);
            TradeInquire_UCSerachTypeChanged();
   
           

        }
                
       /// <summary>
       /// Maps the search type to the market flag and to whether the market radio buttons show. For
       /// All, the flag comes from the first product the user holds, checked in the order S, F, C,
       /// O. A user with none of the four keeps the current flag, which defaults to 'S'. Each fixed
       /// type hides the radio buttons and forces its own flag, and a type outside these five
       /// changes nothing.
       /// </summary>
       void TradeInquire_UCSerachTypeChanged()
        {
            
            //添加权限判断

            if (UCSerachType == SerachType.All)
            {
                this.TypeRadioButtonVisibility = Visibility.Visible;
               
         
                if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_ST_000001))
                {
                    this.SFFlag = 'S';
                    
                }
                else if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_FT_000001))
                {
                    this.SFFlag = 'F';
                    
                }
                else if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_ST_000002))
                {
                    this.SFFlag = 'C';
                   
                }
                else if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_OT_000001))
                {
                    this.SFFlag = 'O';

                }
            }
            else if (UCSerachType == SerachType.Future)
            {
                this.TypeRadioButtonVisibility = Visibility.Collapsed;
                this.SFFlag = 'F';
            }
            else if (UCSerachType == SerachType.Stock)
            {
                this.TypeRadioButtonVisibility = Visibility.Collapsed;
                this.SFFlag = 'S';
            }
            else if (UCSerachType == SerachType.Credit)
            {
                this.TypeRadioButtonVisibility = Visibility.Collapsed;
                this.SFFlag = 'C';
            }
            else if(UCSerachType == SerachType.Option)
            {
                this.TypeRadioButtonVisibility = Visibility.Collapsed;
                this.SFFlag = 'O';
            }



        }

        /// <summary>
        /// Moves SelectedIndex to the block for the new flag while keeping its position within the
        /// block: S uses 0–4, F 5–9, C 10–14 and O 15–19. For example, SelectedIndex 7 (F block,
        /// position 2) becomes 12 when the flag changes to 'C'. Any other flag resets the index to
        /// 0.
        /// </summary>
        void TradeInquire_SFFlagChanged()
        {
            // The remainder is the position within the block. It only stays in 0–4 while
            // SelectedIndex is non-negative, because C#'s % keeps the sign of the left operand.
            int idx = SelectedIndex % 5;
            if (SFFlag == 'S') SelectedIndex = idx;
            else if (SFFlag == 'F') SelectedIndex = 5 + idx;
            else if (SFFlag == 'C') SelectedIndex = 10 + idx;
            else if (SFFlag == 'O') SelectedIndex = 15 + idx;
            else SelectedIndex = 0;


        }
      

        #region event

        /// <summary>
        /// Each event is named after a property below. Its handlers take no arguments, as the two
        /// handlers subscribed in OnFirstActived show.
        /// </summary>
        public event PropertyChangedHandler SFFlagChanged;
        public event PropertyChangedHandler TypeRadioButtonVisibilityChanged;
        public event PropertyChangedHandler UCSerachTypeChanged;
        public event PropertyChangedHandler SelectedIndexChanged;
        public event PropertyChangedHandler AcctIDVisibilityChanged;
        public event PropertyChangedHandler RecordListChanged;
        public event PropertyChangedHandler IsSearchOpenWindowChanged;
        public event PropertyChangedHandler TradeTypeChanged;
        #endregion
        #region property

        /// <summary>
        /// Market flag, expected to be 'S', 'F', 'C' or 'O'. It selects both the SelectedIndex
        /// block and which export interface the Excel export collects.
        /// </summary>
        public char SFFlag
        {
            get { return (char)this.GetValue(SFFlagProperty); }
            set { this.SetValue(SFFlagProperty, value); }
        }


        /// <summary>
        /// Set to Visible only when the search type is All; every fixed search type collapses it.
        /// </summary>
        public Visibility TypeRadioButtonVisibility
        {
            get { return (Visibility)this.GetValue(TypeRadioButtonVisibilityProperty); }
            set { this.SetValue(TypeRadioButtonVisibilityProperty, value); }
        }



        /// <summary>
        /// 查询类型

        /// </summary>
        public SerachType UCSerachType
        {
            get { return (SerachType)this.GetValue(UCSerachTypeProperty); }
            set { this.SetValue(UCSerachTypeProperty, value); }
        }

        /// <summary>
        /// One index across all four markets, laid out in blocks of five.
        /// TradeInquire_SFFlagChanged rewrites it whenever it runs.
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)this.GetValue(SelectedIndexProperty); }
            set { this.SetValue(SelectedIndexProperty, value); }
        }


        public Visibility AcctIDVisibility
        {
            get { return (Visibility)this.GetValue(AcctIDVisibilityProperty); }
            set { this.SetValue(AcctIDVisibilityProperty, value); }
        }

        public ObservableCollection<OrderRecordBase> RecordList
        {
            get { return (ObservableCollection<OrderRecordBase>)this.GetValue(RecordListProperty); }
            set { this.SetValue(RecordListProperty, value); }
        }
           
        /// <summary>
        /// 是否是从单子查询窗口弹出
        /// 是则弹出控件不可查询，否则相反
        /// </summary>
        public bool IsSearchOpenWindow
        {
            get { return (bool)this.GetValue(IsSearchOpenWindowProperty); }
            set { this.SetValue(IsSearchOpenWindowProperty, value); }
        }


        /// <summary>
        /// 导出文件的命令
        /// </summary>
        public IControlCommand ExportCommand
        {
            // Every read builds a new ControlCommand. The lambda reads SFFlag and the window
            // content when it executes, not when the command is fetched.
            get
            {
                return new ControlCommand(
                      cc =>
                      {
                          //创建保存文件对话框
                          SaveFileDialog dig = new SaveFileDialog();
                          dig.Title = "请选择您要导出文件的位置";//设置文件保存对话框标题
                          dig.DefaultExt = "xlsx"; //设置为Excel的文件扩展名“.xlsx”
                          dig.AddExtension = true;//略过“.xlsx”认为是格式，而非文件的一部分

                          //设置Excel文件保存类型

                          dig.Filter = "Excel(*.xls;*.xlsx)文件|*.xls;*.xlsx";//选择对话框的文件以及扩展名类型

                          // The suggested name carries the current date as yyyyMMdd and the time
                          // as HHmmss.
                          dig.FileName = string.Format("交易信息_{0}_{1}", DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("HHmmss"));

                          //显示文件保存对话框
                          bool? isSaveDigClosed = dig.ShowDialog();
                          // Export proceeds only when the dialog returns true; cancelling or
                          // closing it gives false and writes nothing.
                          if (isSaveDigClosed.HasValue == true && isSaveDigClosed.Value == true)
                          {
                              // Takes the text after the last backslash and stops with a warning
                              // if any listed reserved character appears after that name's first
                              // character.
                              if (dig.FileName.Substring(dig.FileName.LastIndexOf("\\") + 1).IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '|', '<', '>' }) > 0)
                              {
                                  MessageBox.Show("文件名字带有特殊字符,不能作为Excel名字保存！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                                  return;
                              }
                              // FileMode.Create creates or truncates the chosen file before any
                              // sheet is built. Both the stream and the package are disposed when
                              // the block ends, including when a sheet writer throws.
                              using (FileStream fs = new FileStream(dig.FileName, FileMode.Create))
                              using (ExcelPackage excelPackage = new ExcelPackage())
                              {
                                  // Only descendants implementing the interface for the current
                                  // flag contribute. They add to the same package in the order
                                  // EnumWPFChildObject yields them, which sets the sheet order.
                                  if (this.SFFlag == 'S')
                                  {
                                      IEnumerable<IExportExcelSheet> filters = ViewHelper.EnumWPFChildObject<IExportExcelSheet>(this.Content as DependencyObject, true, true);
                                      foreach (IExportExcelSheet filter in filters)
                                      {
                                          filter.GetExcelSheet(excelPackage);
                                      }
                                  }
                                  else if (this.SFFlag == 'F')
                                  {
                                      IEnumerable<IFutureExportExcelSheet> filters = ViewHelper.EnumWPFChildObject<IFutureExportExcelSheet>(this.Content as DependencyObject, true, true);
                                      foreach (IFutureExportExcelSheet filter in filters)
                                      {
                                          filter.GetExcelSheet(excelPackage);
                                      }
                                  }
                                  else if (this.SFFlag == 'C')
                                  {
                                      IEnumerable<ICreditExportExcelSheet> filters = ViewHelper.EnumWPFChildObject<ICreditExportExcelSheet>(this.Content as DependencyObject, true, true);
                                      foreach (ICreditExportExcelSheet filter in filters)
                                      {
                                          filter.GetExcelSheet(excelPackage);
                                      }
                                  }
                                  else if (this.SFFlag == 'O')
                                  {
                                      IEnumerable<IOptionExportExcelSheet> filters = ViewHelper.EnumWPFChildObject<IOptionExportExcelSheet>(this.Content as DependencyObject, true, true);
                                      foreach (IOptionExportExcelSheet filter in filters)
                                      {
                                          filter.GetExcelSheet(excelPackage);
                                      }
                                  }
                                  // Writes the whole workbook to the open stream. With a flag
                                  // outside the four handled values, no sheets have been added
                                  // before this call.
                                  excelPackage.SaveAs(fs);
                                  // The success message appears only after SaveAs returns without
                                  // throwing.
                                  MessageBox.Show("数据导出成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                              }
                          }

                      }
                    );
            }
        }

        //交易类别 
        public TradeType TradeType
        {
            get { return (TradeType)this.GetValue(TradeTypeProperty); }
            set { this.SetValue(TradeTypeProperty, value); }
        }

        #endregion





        #region Static Dependency Propertys
        /// <summary>
        /// Every property here is registered with BindsTwoWayByDefault and Journal and routes
        /// changes through ControlBase.DefaultPropertyChangedCallback. SFFlag defaults to 'S',
        /// which agrees with SelectedIndex's default of 0 in the S block.
        /// </summary>
        public static readonly DependencyProperty SFFlagProperty =
                DependencyProperty.Register("SFFlag", typeof(char), typeof(TradeInquire),
                                        new FrameworkPropertyMetadata('S', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Starts collapsed until the search-type handler finds the type is All.
        /// </summary>
        public static readonly DependencyProperty TypeRadioButtonVisibilityProperty =
                DependencyProperty.Register("TypeRadioButtonVisibility", typeof(Visibility), typeof(TradeInquire),
                                        new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// The default All makes the first-activation handler derive the flag from the user's
        /// products.
        /// </summary>
        public static readonly DependencyProperty UCSerachTypeProperty =
                DependencyProperty.Register("UCSerachType", typeof(SerachType), typeof(TradeInquire),
                                        new FrameworkPropertyMetadata(SerachType.All, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty SelectedIndexProperty =
                DependencyProperty.Register("SelectedIndex", typeof(int), typeof(TradeInquire),
                                        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Defaults to Collapsed; nothing in this class changes it.
        /// </summary>
        public static readonly DependencyProperty AcctIDVisibilityProperty =
                DependencyProperty.Register("AcctIDVisibility", typeof(Visibility), typeof(TradeInquire),
                                        new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));



        /// <summary>
        /// Defaults to null, so readers get no collection until one is assigned or bound.
        /// </summary>
        public static readonly DependencyProperty RecordListProperty =
                DependencyProperty.Register("RecordList", typeof(ObservableCollection<OrderRecordBase>), typeof(TradeInquire),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        //是否是从单子查询窗口弹出
        public static readonly DependencyProperty IsSearchOpenWindowProperty =
                DependencyProperty.Register("IsSearchOpenWindow", typeof(bool), typeof(TradeInquire),
                                        new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        //交易类别
        public static readonly DependencyProperty TradeTypeProperty =
                DependencyProperty.Register("TradeType", typeof(TradeType), typeof(TradeInquire),
                                        new FrameworkPropertyMetadata(TradeType.NoRestrict, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        #endregion



    }

   
}
