/*
 * A pop-up window that fills its Result list with quotation symbols for the category picked by
 * double-clicking a list box item, then closes. The double-click command climbs from the clicked
 * element to its ListBoxItem and maps the item's text label to lists of type and trade-type codes.
 * SetSymbolList then rebuilds Result from BusinessCenter.QuotationCenter.AllSymbols, while index
 * symbols are gathered in a separate branch. After keyboard focus first arrives, the window also
 * closes itself whenever it is deactivated, so callers read Result after it closes.
 */
namespace Cubic.SymbolDataDownloadWindow
{
	#region Using Directives
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using Cubic.Business;
	using QuadeRia.Common.Commands;
	using QuadeRia.Common.Helpers;
	using Cubic.Quotation;
	using Cubic.Wizard;
	#endregion

	/// <summary>
	/// AddSymbolsWindow 的交互逻辑
	/// </summary>
	public class AddSymbolsWindow : WindowBase
	{
		#region Fileds
		/// <summary>
		/// Refilled on each recognized pick; a non-empty label that matches no category still
		/// closes the window but leaves Result as it was.
		/// </summary>
		internal readonly List<SymbolBase> Result = new List<SymbolBase>();
		bool IsFirst = true;
		#endregion
		#region .ctor
		/// <summary>
		/// .ctor
		/// </summary>
		public AddSymbolsWindow()
		{
			Application.LoadComponent(this, XamlHelper.GetRelativeUri("AddSymbolsWindow.xaml", UriKind.Relative));
		}
		#endregion

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			// IsFirst ensures the Deactivated handler is attached only once across repeated focus
			// events, and nothing is attached while Window is null.
			if (Window != null && IsFirst)
			{
				this.Window.Deactivated += new EventHandler(Window_Deactivated);
				IsFirst = false;
			}
		}

		void Window_Deactivated(object sender, EventArgs e)
		{
			if (this.Window.IsVisible)
			{
				this.Window.Close();
			}
		}

		void SetSymbolList(List<string> SymbolType = null, List<string> tradetype = null)
		{
			Result.Clear();
			// Only symbols whose SymbolType is Stock pass this filter; a null list skips its own
			// check, so a call with no arguments keeps every Stock symbol.
			var sym = BusinessCenter.QuotationCenter.AllSymbols.Where(x =>
			{
				return x.SymbolType == Cubic.Quotation.SymbolType.Stock && (SymbolType == null || SymbolType.Contains(x.Type)) &&
					(tradetype == null || tradetype.Contains(x.TradeType));
			});
			foreach (var s in sym)
			{
				this.Result.Add(s);
			}
		}

		public ICommand MouseDoubleClickCommand
		{
			get
			{
				return new DelegateCommand<ListBox, MouseButtonEventArgs>((s, e) =>
				{
					var originalSource = e.OriginalSource as DependencyObject;
					// The click can land on an element nested inside the item, so parents are
					// climbed until a ListBoxItem is found or the tree runs out.
					while (originalSource != null && !(originalSource is ListBoxItem))
						originalSource = ViewHelper.GetParentObject(originalSource);
					if (originalSource == null)
						return;
					var item = originalSource as ListBoxItem;
					if (item != null)
					{
						var content = item.Content as string;
						if (string.IsNullOrWhiteSpace(content))
							return;
						if (content == "股票")
						{
							var sy = new List<string>() { "A0", "C0" };
							SetSymbolList(sy, new List<string>() { "A0", "A1", "A5" });
						}
						else if (content == "债券")
						{
							SetSymbolList(new List<string>() { "A1" });
						}
						else if (content == "场内基金")
						{
							SetSymbolList(new List<string>() { "A2" });
						}
						else if (content == "开放基金")
						{
							SetSymbolList(new List<string>() { "A3" });
						}
						else if (content == "ETF基金")
						{
							var sy = new List<string>() { "A4" };
							SetSymbolList(sy, new List<string>() { "A0" });
						}
						else if (content == "指数")
						{
							// Index symbols bypass SetSymbolList because it keeps only Stock
							// symbols, so this branch clears and refills Result itself.
							Result.Clear();
							var sym = BusinessCenter.QuotationCenter.AllSymbols.Where(x =>
							{
								return x.SymbolType == Cubic.Quotation.SymbolType.Index;
							});
							foreach (var symbol in sym)
							{
								this.Result.Add(symbol);
							}
						}
						Close();
					}
				});
			}
		}
	}
}
