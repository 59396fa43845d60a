using System.Windows;
using System.Windows.Navigation;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// Stands between a host page and a modal child page: once loaded it shows ChildPage, and when
    /// the child returns it hands the result to ReturnEvent and returns to the host.
    /// </summary>
    public class IntermediatePage : PageFunction<DialogData>
    {
        public PageFunction<DialogData> ChildPage { get; set; }

        public ReturnEventHandler<DialogData> ReturnEvent { get; set; }

        public IntermediatePage()
        {
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;
            DPApplication.ShowModalPage(this, ChildPage, OnChildReturn);
        }

        private void OnChildReturn(object sender, ReturnEventArgs<DialogData> e)
        {
            if (ReturnEvent != null)
            {
                ReturnEvent(this, e);
            }
            OnReturn(e);
        }
    }
}
