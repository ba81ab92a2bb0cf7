/*
 * A window that lists stock symbols by category, chosen by clicking nodes in a tree. When the
 * window first activates it finds the TreeView named "MyTreeView" and subscribes to its selection
 * changes, and OnDispose unsubscribes. Each selection maps the clicked node's header text to a
 * type code and an optional set of trade types. SetSymbolList then refills StockList from the
 * quotation center's full symbol list, and the XAML can bind to StockList.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.Business;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using Cubic.Quotation;
using QuadeRia.Common;
using SymbolType_EM = Cubic.Quotation.SymbolType;

#endregion

namespace Cubic.CommonComponents
{
	public class SymbolTypeTree : WindowBase
	{
		private TreeView MyTree { get; set; }

		#region 属性定义
		/// <summary>
		/// StockList binds two-way by default, so a bound view shares the same collection instance
		/// that the selection handler fills.
		/// </summary>
		public static readonly DependencyProperty StockListProperty =
		  DependencyProperty.Register("StockList", typeof(ObservableCollection<SymbolBase>), typeof(SymbolTypeTree),
		new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

		/// <summary>
		/// 证券集合
		/// </summary>
		public ObservableCollection<SymbolBase> StockList
		{
			get { return (ObservableCollection<SymbolBase>)GetValue(StockListProperty); }
			set { SetValue(StockListProperty, value); }
		}
		#endregion

		#region 事件处理
		public SymbolTypeTree()
		{
			Application.LoadComponent(this, XamlHelper.GetRelativeUri("SymbolTypeTree.xaml", UriKind.Relative));
			// The constructor creates the collection once, and later selections clear and refill
			// this same instance rather than replacing it.
			StockList = new ObservableCollection<SymbolBase>();
		}

		private void MyTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			var item = MyTree.SelectedItem as TreeViewItem;
			// The header text picks the filter. For example, "ETF基金" gives Type "A4" with trade
			// type "A0" only, while "指数" gives Type "A8" with any trade type. Any other header,
			// such as a parent node, just empties the list.
			if (item.Header.ToString() == "板块")
			{
				SetSymbolList("A0", new List<string>() { "A0", "A1", "A5" });
			}
			else if (item.Header.ToString() == "指数")
			{
				SetSymbolList("A8");
			}
			else if (item.Header.ToString() == "债券")
			{
				SetSymbolList("A1");
			}
			else if (item.Header.ToString() == "场内基金")
			{
				SetSymbolList("A2");
			}
			else if (item.Header.ToString() == "开放基金")
			{
				SetSymbolList("A3");
			}
			else if (item.Header.ToString() == "ETF基金")
			{
				SetSymbolList("A4", new List<string>() { "A0" });
			}
			else if (item.Header.ToString() == "权证")
			{
				SetSymbolList("A5", new List<string>() { "A0" });
			}
			else
			{
				StockList.Clear();
			}
		}

		private void SetSymbolList(string SymbolType = "", List<string> tradetype = null)
		{
			// Clearing first makes each selection replace the previous list instead of adding to
			// it.
			StockList.Clear();
			// Only symbols whose SymbolType is Stock and whose Type equals the code are kept. A
			// null tradetype means no trade-type filter, and an empty tradetype list matches
			// nothing.
			var list = BusinessCenter.QuotationCenter.AllSymbols.Where(x => x.SymbolType == SymbolType_EM.Stock
						  && x.Type == SymbolType
						  && (tradetype == null || tradetype.Contains(x.TradeType)));
			foreach (var symbol in list)
			{
				StockList.Add(symbol);
			}
		}
		#endregion

		private TreeView FindTree()
		{
			return this.GetElementByName<TreeView>("MyTreeView");
		}
		/// <summary>
		/// 重写方法
		/// </summary>
		protected override void OnFirstActived()
		{
			base.OnFirstActived();
			// The tree is looked up when the window first activates rather than in the
			// constructor, so selections are only handled after that point.
			MyTree = FindTree();
			MyTree.SelectedItemChanged += MyTree_SelectedItemChanged;
		}
		/// <summary>
		/// 重写方法
		/// </summary>
		public override void OnDispose()
		{
			base.OnDispose();
			MyTree.SelectedItemChanged -= MyTree_SelectedItemChanged;
		}
	}
}
