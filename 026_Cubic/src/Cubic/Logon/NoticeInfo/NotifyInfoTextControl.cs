/*
 * A window that shows one notice's body in a rich text box. The body is expected to be
 * FlowDocument XAML. On first activation the body is checked by IsPlainFlowDocument, and only if
 * it passes is it parsed with XamlReader and set as the box's document. Otherwise the box keeps
 * what its XAML file loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using System.Xml;
using Cubic.Wizard;
using Cubic.GlobalInfo;

namespace Cubic.Logon.NoticeInfo
{
	public class NotifyInfoTextControl : WindowBase
	{
		private RichTextBox richTextBox;

		/// <summary>
		/// The control's XAML is loaded before richTextBox is looked up, since the element exists
		/// only after LoadComponent; the info is stored now but rendered in OnFirstActived.
		/// </summary>
		public NotifyInfoTextControl(SystemManagementInfo info)
		{
			Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("NoticeInfo\\NotifyInfoTextControl.xaml", UriKind.Relative));
			SystemManagementInfo = info;
			richTextBox = GetElementByName<RichTextBox>("richTextBox");
		}


		#region public SystemManagementInfo SystemManagementInfo
		/// <summary>
		/// Identifies the <see cref="SystemManagementInfo"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SystemManagementInfoProperty = DependencyProperty.Register(
				"SystemManagementInfo", typeof(SystemManagementInfo), typeof(NotifyInfoTextControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
		/// <summary>
		/// Gets or sets SystemManagementInfo
		/// </summary>
		public SystemManagementInfo SystemManagementInfo
		{
			get { return (SystemManagementInfo)GetValue(SystemManagementInfoProperty); }
			set { SetValue(SystemManagementInfoProperty, value); }
		}

		/// <summary>
		/// SystemManagementInfo属性变化后调用的回调函数
		/// </summary>
		public event PropertyChangedHandler SystemManagementInfoChanged;
		#endregion

		protected override void OnFirstActived()
		{
			NotifyInfoTextControl_SystemManagementInfoChanged();

			base.OnFirstActived();
		}

		private void NotifyInfoTextControl_SystemManagementInfoChanged()
		{
			if(SystemManagementInfo == null)
				return;
			
			// Only markup that passes the check reaches XamlReader.Load; text that is not
			// well-formed XML makes the check's reader throw rather than return false.
			if(!IsPlainFlowDocument(SystemManagementInfo.NoticeSectionText))
				return;

			StringReader sr = new StringReader(SystemManagementInfo.NoticeSectionText);
			XmlReader xr = XmlReader.Create(sr);
			FlowDocument document = (FlowDocument)System.Windows.Markup.XamlReader.Load(xr);
			richTextBox.Document = document; 
		}

		/// <summary>
		/// Walks every XML element and returns false once one lies outside the WPF presentation
		/// namespace or names no System.Windows.Documents type that is a TextElement, FlowDocument
		/// or TableColumn; names like Table.Columns are checked by the part before the dot.
		/// Attributes must be unprefixed, xmlns or xml ones, and values starting with "{" are
		/// refused unless they start with the "{}" escape, which keeps markup extensions out. For
		/// example, Foreground="{Binding X}" returns false, while Text="{}{a}" passes.
		/// </summary>
		private static bool IsPlainFlowDocument(string text)
		{
			using(XmlReader reader = XmlReader.Create(new StringReader(text)))
			{
				while(reader.Read())
				{
					if(reader.NodeType != XmlNodeType.Element)
						continue;
					Type type = typeof(FlowDocument).Assembly.GetType("System.Windows.Documents." + reader.LocalName.Split('.')[0]);
					if(reader.NamespaceURI != "http://schemas.microsoft.com/winfx/2006/xaml/presentation" || type == null
						|| !(typeof(TextElement).IsAssignableFrom(type) || type == typeof(FlowDocument) || type == typeof(TableColumn)))
						return false;
					while(reader.MoveToNextAttribute())
					{
						if(reader.NamespaceURI.Length != 0 && reader.NamespaceURI != "http://www.w3.org/2000/xmlns/" && reader.NamespaceURI != "http://www.w3.org/XML/1998/namespace")
							return false;
						if(reader.Value.StartsWith("{", StringComparison.Ordinal) && !reader.Value.StartsWith("{}", StringComparison.Ordinal))
							return false;
					}
				}
			}
			return true;
		}
	}
}
