/*
 * A dialog showing one extension app: the app model becomes the data context, and the app's
 * description file, if it exists, is loaded as RTF into the named rich text box.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;

namespace Cubic.MyAppWindow
{
    public class ExtAppDetail : WindowBase
    {
        public ExtAppDetail()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ExtAppDetail.xaml", UriKind.Relative));
        }

        public ExtAppDetail(ExtAppModel extApp)
            : this()
        {
            // A null model leaves the window with no data context and an empty description.
            if (extApp == null)
            {
                return;
            }

            DataContext = extApp;

            // Any failure while reading or parsing the file is swallowed, leaving the description
            // empty instead of failing the dialog.
            try
            {
                var richTextBox = this.GetElementByName<RichTextBox>("txt_Description");
                if (richTextBox != null && File.Exists(extApp.App.DescriptionFilePath))
                {
                    var document = richTextBox.Document;
                    var textRange = new TextRange(document.ContentStart, document.ContentEnd);
                    using (var f = new FileStream(extApp.App.DescriptionFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        textRange.Load(f, DataFormats.Rtf);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
