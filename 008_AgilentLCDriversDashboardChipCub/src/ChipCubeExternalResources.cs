/*
 * Loads this assembly's chip cube XAML resource dictionary into itself when constructed. The
 * _contentLoaded flag, which Connect also sets, makes later InitializeComponent calls return
 * without loading again.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  public class ChipCubeExternalResources : ResourceDictionary, IComponentConnector
  {
    private bool _contentLoaded;

    public ChipCubeExternalResources()
    {
      InitializeComponent();
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void InitializeComponent()
    {
      if (_contentLoaded)
      {
        return;
      }
      _contentLoaded = true;
      System.Uri resourceLocater = new System.Uri("/Agilent.LCDrivers.Dashboard.ChipCube;component/resources/chipcubeexternalresources.xaml", System.UriKind.Relative);

      Application.LoadComponent(this, resourceLocater);     
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
    {
      this._contentLoaded = true;
    }
  }
}
