using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Cubic.AssetReportWindow.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(Cubic.AssetReportWindow.Properties.Resources.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("Cubic.AssetReportWindow.Properties.Resources", typeof(Cubic.AssetReportWindow.Properties.Resources).Assembly);
					Cubic.AssetReportWindow.Properties.Resources.resourceMan = resourceManager;
				}
				return Cubic.AssetReportWindow.Properties.Resources.resourceMan;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Cubic.AssetReportWindow.Properties.Resources.resourceCulture;
			}
			set
			{
				Cubic.AssetReportWindow.Properties.Resources.resourceCulture = value;
			}
		}
		internal Resources()
		{
		}
	}
}
