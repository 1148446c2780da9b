// Stand-in for the third-party UI suite's property-changed delegate.
namespace Infragistics.Win
{
    public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);
}
