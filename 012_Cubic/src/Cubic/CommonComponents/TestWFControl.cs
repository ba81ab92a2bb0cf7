/*
 * A window that shows a sample of up to 100 symbols from the quotation center through the Datas
 * property, which raises a change notification whenever it is set.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;

#endregion

namespace Cubic.CommonComponents
{
	public class TestWFControl : WindowBase
	{
		private WFControlHost WFControl
		{
			get;
			set;
		}

		#region

		private List<SymbolBase> _Datas;
		/// <summary>
		/// 数据
		/// </summary>
		public List<SymbolBase> Datas
		{
			get
			{
				return _Datas;
			}
			set
			{
				_Datas = value;
				this.OnPropertyChanged("Datas");
			}
		}
		#endregion

		public TestWFControl()
		{
			// Datas is filled before the XAML loads, so bindings created during loading already
			// see the list. Take returns fewer items if fewer than 100 symbols exist.
			Datas = new List<SymbolBase>(BusinessCenter.QuotationCenter.AllSymbols.Take(100));
			Application.LoadComponent(this, XamlHelper.GetRelativeUri("TestWFControl.xaml", UriKind.Relative));
		}
	}
}
