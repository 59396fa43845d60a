using System.Windows.Media;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }

    public interface IColorSelector
    {
        Brush SelectBrush(object item, int index);
    }

    /// <summary>
    /// How the application is hosted: on the desktop, or in a web browser.
    /// </summary>
    public enum DPApplicationType
    {
        DPPlusDeskTop,
        DPPlusBrowser,
    }
}
