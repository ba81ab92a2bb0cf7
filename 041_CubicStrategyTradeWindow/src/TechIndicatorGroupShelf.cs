/*
 * Window that loads its layout from TechIndicatorGroupShelf.xaml and exposes a bindable
 * TechIndicatorGroups collection. It keeps the element named "accordion" sized to the window. That
 * element is looked up only on first activation, so size changes before then leave it untouched.
 * On dispose its selection is cleared before base cleanup runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using PropertyChangedHandler = Cubic.Wizard.PropertyChangedHandler;

namespace Cubic.StrategyTradeWindow
{
  public class TechIndicatorGroupShelf : WindowBase
  {
    /// <summary>
    /// Binds two-way by default, is journaled, and sends changes through
    /// ControlBase.DefaultPropertyChangedCallback.
    /// </summary>
    public static readonly DependencyProperty TechIndicatorGroupsProperty =
        DependencyProperty.Register("TechIndicatorGroups",
        typeof(ObservableCollection<TechIndicator>), typeof(TechIndicatorGroupShelf),
        new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
            FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
    
    public ObservableCollection<TechIndicator> TechIndicatorGroups
    {
      get
      {
        return (ObservableCollection<TechIndicator>)GetValue(TechIndicatorGroupsProperty);
      }
      set
      {
        SetValue(TechIndicatorGroupsProperty, value);
      }
    }

    public event PropertyChangedHandler TechIndicatorGroupsChanged;

    Accordion accordion;
    public TechIndicatorGroupShelf()
    {
      Application.LoadComponent(this, XamlHelper.GetRelativeUri("TechIndicatorGroupShelf.xaml", UriKind.Relative));

       this.SizeChanged += TechIndicatorGroupShelf_SizeChanged;
    }

    protected override void OnFirstActived()
    {
      base.OnFirstActived();

      accordion = this.GetElementByName<Accordion>("accordion");
    }

    void TechIndicatorGroupShelf_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      if (accordion != null)
      {
        // Height comes from the window's current ActualHeight, while width comes from the size
        // reported by this event.
        accordion.Height = this.ActualHeight;
        accordion.Width = e.NewSize.Width;
      }
    }

    public override void OnDispose()
    {
      if (accordion != null)
      {
        // Switching to ZeroOrOne first lets the index below be set to -1, meaning no item
        // selected.
        accordion.SelectionMode = AccordionSelectionMode.ZeroOrOne;
        accordion.SelectedIndex = -1;
      }
      
      base.OnDispose();
    }
  }
}
