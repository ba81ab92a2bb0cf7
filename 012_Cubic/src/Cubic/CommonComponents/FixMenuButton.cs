/*
 * A button tied to a menu function by its CubicRelation key. When its template is applied, it
 * finds the entry with that key in the user's menu list. It takes the caption from FuncName and
 * picks an icon style resource named from the key plus "Icon32", or "ExchangeWebsiteIcon32" when
 * FuncType is 9. With no matching entry it clears the image style.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using QuadeRia.Common;
using Cubic.CommonComponents;


namespace Cubic.CommonComponents
{
    public class FixMenuButton : Button
    {

        public FixMenuButton(string cubicRelation)
        {
            this.CubicRelation = cubicRelation;
        }
        public static readonly DependencyProperty CaptionProperty;

        static FixMenuButton()
        {
            CaptionProperty = DependencyProperty.Register("Caption", typeof(String), typeof(FixMenuButton),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FixMenuButton), new FrameworkPropertyMetadata(typeof(FixMenuButton)));
        }


        private Image BackImage { get; set; }

        public string CubicRelation { get; private set; }


        public override void OnApplyTemplate()
        {
            // The template must contain an Image named PART_IMAGE, because BackImage is used below
            // without a null check.
            BackImage = GetTemplateChild("PART_IMAGE") as Image;

            SysMenuItem item = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == this.CubicRelation);

            if (item != null)
            {
                this.Caption = item.FuncName;
                if (item.FuncType == 9)
                {
                    // A resource reference, not a direct Style, so the image follows the resource
                    // if it changes later.
                    BackImage.SetResourceReference(FrameworkElement.StyleProperty, string.Format("{0}{1}", "ExchangeWebsite", "Icon32"));
                }
                else
                {
                    BackImage.SetResourceReference(FrameworkElement.StyleProperty, string.Format("{0}{1}", this.CubicRelation, "Icon32"));
                }
            }
            else
            {
                BackImage.Style = null;
            }

            base.OnApplyTemplate();
        }


        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

    }
}
