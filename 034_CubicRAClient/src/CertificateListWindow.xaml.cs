/*
 * Window built on the wizard base whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using Cubic.GlobalInfo;
using QuadeRia.Common.Helpers;


namespace Cubic.RAClient
{
	public partial class CertificateListWindow : Cubic.Wizard.WindowBase,
	System.Windows.Markup.IComponentConnector
	{

		public CertificateListWindow()
		{
			InitializeComponent();
		}
        
    }
}
