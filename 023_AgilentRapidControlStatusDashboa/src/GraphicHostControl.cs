using System.Windows;
using System.Windows.Controls;

namespace Agilent.RapidControl.StatusDashboard
{
  /// <summary>
  /// Content control that merges a resource dictionary supplied from outside into its own
  /// resources.
  /// </summary>
  public class GraphicHostControl : ContentControl
  {
    public static readonly DependencyProperty ExternalResourceDictionariesProperty =
      DependencyProperty.Register("ExternalResourceDictionaries", typeof(ResourceDictionary),
      typeof(GraphicHostControl), new UIPropertyMetadata(default(PropertyChangedCallback)));

    public ResourceDictionary ExternalResourceDictionaries {
      get { return (ResourceDictionary)GetValue(ExternalResourceDictionariesProperty); }
      set { SetValue(ExternalResourceDictionariesProperty, value); }
    }

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);
      // Each new value is appended without removing the old one, so earlier dictionaries stay
      // merged, and a null value is added as well.
      if(e.Property == ExternalResourceDictionariesProperty)
        Resources.MergedDictionaries.Add(ExternalResourceDictionaries);
    }
  }
}
