// Stand-in for the third-party UI suite's group box view styles.
namespace Infragistics.Win.Misc
{
    public enum GroupBoxViewStyle { Default, Standard, XP, Office2003, Office2007, VisualStudio2005 }
}
