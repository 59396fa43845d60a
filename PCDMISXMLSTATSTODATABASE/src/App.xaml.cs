using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;

namespace PCDMISXMLSTATSTODATABASE
{
    /// <summary>
    /// Start of the program. Only one instance runs: a second start tells the first one, through
    /// the registered WM_SHOWFIRSTINSTANCE message, and exits.
    /// </summary>
    public partial class App : Application
    {
        [DllImport("user32")]
        private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);

        /// <summary>
        /// Held for the life of the first instance.
        /// </summary>
        private Mutex _instanceMutex;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            bool isFirstInstance;
            _instanceMutex = new Mutex(true, "PCDMISXMLSTATSTODATABASE", out isFirstInstance);
            if (!isFirstInstance)
            {
                PostMessage(HWND_BROADCAST, PCDMISXMLSTATSTODATABASE.MainWindow.WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero);
                Shutdown();
                return;
            }
            MainWindow = new PCDMISXMLSTATSTODATABASE.MainWindow();
            FilesProcessor.StartAutoCheck();
        }
    }
}
