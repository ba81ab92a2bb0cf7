/*
 * Hosts the first-logon wizard in a draggable window: it loads its XAML, copies in the default
 * logon theme, and on first activation shows the first page in a frame. Pages report the outcome
 * through the CloseWindow callback, which records IsSuccess and LoginID before closing so that the
 * opener can read them afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Logon.FirstLogonPage;
using Cubic.Wizard;
using System.Windows.Controls.Primitives;
using QuadeRia.Common.Helpers;
using Cubic.Logon;
using QuadeRia.Common.Commands;
using System.Windows.Markup;

namespace Cubic
{
	/// <summary>
	/// FirstLogonWindow.xaml 的交互逻辑
	/// </summary>
	class FirstLogonWindow : WindowBase
	{
		private Frame NavigationFrame;

		internal bool IsSuccess { get; private set; }
		internal string LoginID { get; private set; }

		internal FirstLogonWindow()
		{
			Application.LoadComponent(this, XamlHelper.GetRelativeUri("FirstLogonWindow.xaml", UriKind.Relative));

			ResourceDictionary resourceDictionary = ThemeManager.FindResourceDictionaryByKey("Cubic.LogonWindow_Default");
			// Without the theme dictionary, the window keeps only the resources from its own XAML.
			if (resourceDictionary == null) return;
			foreach (object key in resourceDictionary.Keys)
			{
				this.Resources.Add(key, resourceDictionary[key]);
			}
			foreach (ResourceDictionary rd in resourceDictionary.MergedDictionaries)
			{
				this.Resources.MergedDictionaries.Add(rd);
			}
		}

		protected override void OnFirstActived()
		{
			base.OnFirstActived();

			NavigationFrame = this.GetElementByName<Frame>("navigationpage");
			var page1 = new FirstLogonPage1(CloseWindow);
			NavigationFrame.Navigate(page1);
		}

		private void CloseWindow(bool isSuccess, string loginID)
		{
			IsSuccess = isSuccess;
			LoginID = loginID;
			this.Close();
		}


		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
            Window.DragMove();
		}

		public ICommand QuitCommand
		{
			get
			{
				// A new command is built on each get; quitting closes the window with no success
				// and a null login ID.
				return new DelegateCommand(() => CloseWindow(false, null));
			}
		}
	}
}
