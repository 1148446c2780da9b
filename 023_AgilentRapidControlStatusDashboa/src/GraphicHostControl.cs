/*
 * A content control that exposes one resource dictionary as a dependency property and keeps it
 * merged into its own resources, so its content can resolve resources supplied from outside
 * through normal resource lookup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.RapidControl.StatusDashboard
{
  public class GraphicHostControl : ContentControl
  {
    /// <summary>
    /// Registered without a change callback; the merge happens in OnPropertyChanged, which receives
    /// the old and new values together.
    /// </summary>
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
      // Each new value replaces the previous one among the merged dictionaries; a null value
      // only removes the previous one.
      if(e.Property == ExternalResourceDictionariesProperty) {
        var oldDictionary = e.OldValue as ResourceDictionary;
        if(oldDictionary != null)
          Resources.MergedDictionaries.Remove(oldDictionary);
        var newDictionary = e.NewValue as ResourceDictionary;
        if(newDictionary != null)
          Resources.MergedDictionaries.Add(newDictionary);
      }
    }
  }
}
