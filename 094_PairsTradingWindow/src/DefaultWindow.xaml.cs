/*
 * A host window that resumes all pairs and order processes on first activation and pauses them on
 * dispose. The first call into PairManagementCore also runs its static constructor, which sets up
 * the module.
 */
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using PairsTradingWindow.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using Cubic.Business;

namespace PairsTradingWindow
{
    /// <summary>
    /// Interaction logic for DefaultWindow.xaml
    /// </summary>
    public class DefaultWindow : WindowBase
    {
        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            PairManagementCore.Resume();
        }

        public override void OnDispose()
        {
            base.OnDispose();
            PairManagementCore.Pause();
        }
    }
}
