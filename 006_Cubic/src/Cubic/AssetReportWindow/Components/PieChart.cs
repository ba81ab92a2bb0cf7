/*
 * Shows a pie chart of an account asset's cash against its second figure, which is market value or
 * margin depending on the account type. On first activation it finds the chart element from the
 * loaded XAML and subscribes to AssetChanged. On each asset change it moves its AssetUpdate
 * subscription from the old asset to the new one. Asset updates are queued onto the dispatcher
 * before redrawing. Dispose drops the last subscription.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Controls.DataVisualization.Charting;
using Cubic.Wizard;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.AssetReportWindow.Core;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using QuadeRia.Common;

namespace Cubic.AssetReportWindow.Components
{
	public class PieChart : WindowBase
	{
		/// <summary>
		/// Binds two-way by default and is journaled; changes go through
		/// ControlBase.DefaultPropertyChangedCallback.
		/// </summary>
		public static readonly DependencyProperty AssetProperty =
              DependencyProperty.Register("Asset", typeof(IAsset), typeof(PieChart),
              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
		public IAsset Asset
		{
			get { return (IAsset)GetValue(AssetProperty); }
			set { SetValue(AssetProperty, value); }
		}

		public event PropertyChangedHandler AssetChanged;

		/// <summary>
		/// Holds the asset whose AssetUpdate event is subscribed, so that exact instance can be
		/// unsubscribed when Asset is replaced or the control is disposed.
		/// </summary>
		private IAsset CurrentAsset;

		/// <summary>
		/// Stays null until OnFirstActived, so Refresh does nothing before then.
		/// </summary>
		private Chart Chart;

		public PieChart()
		{
			System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("Components\\PieChart.xaml", UriKind.Relative));
		}

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

			Chart = GetElementByName<Chart>("chart");

			AssetChanged += PieChart_AssetChanged;

			// Runs once directly so an Asset set before activation is shown and subscribed.
			PieChart_AssetChanged();                        
        }

		private void PieChart_AssetChanged()
		{
			// Returning on the same reference keeps the update handler from being attached twice.
			if (CurrentAsset == Asset)
				return;

			if(CurrentAsset!=null)
				CurrentAsset.AssetUpdate -= CurrentAsset_AssetUpdate;

			CurrentAsset = Asset;

			if (CurrentAsset != null)
				CurrentAsset.AssetUpdate += CurrentAsset_AssetUpdate;

			Refresh();
		}

		void CurrentAsset_AssetUpdate(object sender, AssetUpdateArgs e)
		{
			CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
			{
				// Drops an update queued by an asset that was replaced before this action ran.
				if (e.Asset != CurrentAsset)
					return;

				Refresh();
			}));
		}

		private void Refresh()
		{
			if (Chart == null)
				return;

			if (Asset == null)
				return;

            // Each branch casts Asset to its concrete account type and replaces the series with
            // two slices. UsableAmt is always first; the second is StkValue for SAccount and
            // CAccount and MarginUsedAmt for OAccount and FAccount. Any other type leaves the
            // chart unchanged.
            if (Asset.TypeInfo == Cubic.AssetReportWindow.Core.AccountTypeInfo.SAccount)
            {
                (Chart.Series[0] as MyPieSeries).ItemsSource = new KeyValuePair<string, double>[]{
                    new KeyValuePair<string,double>("现金", Asset.UsableAmt),
                    new KeyValuePair<string,double>("市值", (Asset as Cubic.AssetReportWindow.Current.Accounts.Stock.SAccount).StkValue)
                };
            }
            else if (Asset.TypeInfo == Cubic.AssetReportWindow.Core.AccountTypeInfo.CAccount)
            {
                (Chart.Series[0] as MyPieSeries).ItemsSource = new KeyValuePair<string, double>[]{
                    new KeyValuePair<string,double>("现金", Asset.UsableAmt),
                    new KeyValuePair<string,double>("市值", (Asset as Cubic.AssetReportWindow.Current.Accounts.Credit.CAccount).StkValue)
                };
            }
            else if (Asset.TypeInfo == Cubic.AssetReportWindow.Core.AccountTypeInfo.OAccount)
            {
                (Chart.Series[0] as MyPieSeries).ItemsSource = new KeyValuePair<string, double>[]{
                    new KeyValuePair<string,double>("现金", Asset.UsableAmt),
                    new KeyValuePair<string,double>("保证", (Asset as Cubic.AssetReportWindow.Current.Accounts.Option.OAccount).MarginUsedAmt)
                };
            }
            else if (Asset.TypeInfo == Cubic.AssetReportWindow.Core.AccountTypeInfo.FAccount)
            {
                (Chart.Series[0] as MyPieSeries).ItemsSource = new KeyValuePair<string, double>[]{
                    new KeyValuePair<string,double>("现金", Asset.UsableAmt),
                    new KeyValuePair<string,double>("保证", (Asset as Cubic.AssetReportWindow.Current.Accounts.Future.FAccount).MarginUsedAmt)
                };
            }
		}

		public override void OnDispose()
		{
			// Unsubscribing stops the asset from invoking Refresh on a disposed control.
			if(CurrentAsset!=null)
				CurrentAsset.AssetUpdate -= CurrentAsset_AssetUpdate;

			base.OnDispose();
		}
	}
}
