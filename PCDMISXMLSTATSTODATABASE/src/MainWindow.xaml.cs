/*
 * A settings window that lives in the system tray and whose tray icon is the main way in. The
 * constructor shows or hides the window according to the settings, subscribes to settings events
 * and creates the tray icon with a three-item menu. Closing is cancelled and turned into
 * minimising, and minimising hides the window and shows a balloon tip. A tray double-click or
 * "Setting..." restores the last state, and "Exit" shuts the application down. "Check" runs the
 * file processing on a second thread, waits for it, then reports either the ExceptionHandler
 * errors or success.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Threading;
using System.IO;
using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;

using DBHandler;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Interop;

namespace PCDMISXMLSTATSTODATABASE
{
    [DoNotObfuscateAttribute]
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Holds the last state that was not minimised, so that restoring from the tray gives back
        /// a normal or maximised window as it was; OnStateChanged updates it.
        /// </summary>
        private WindowState lastWindowState;

        /// <summary>
        /// Created along with the window and disposed in Window_Closed.
        /// </summary>
        private NotifyIcon _notifyIcon = new NotifyIcon();

        public MainWindow()
        {
            InitializeComponent();

            lastWindowState = WindowState;

            if (GlobalSettings.Current.ShowMainWindow)
            {
                this.Show();

            }
            else
            {
                this.Hide();
            }

            // After this subscription, a change to any settings property except IsBusy shows a
            // balloon tip.
            GlobalSettings.Current.PropertyChanged += new PropertyChangedEventHandler(GlobalSettings_PropertyChanged);
            GlobalSettings.Current.OnWriteLog += new GlobalSettings.WriteLogEvent(Current_OnWriteLog);
            AddNotifyIcon();
        }

        private void Current_OnWriteLog(string log)
        {
        }

        /// <summary>
        /// The balloon text depends on AutoCheck: the "on" resource string when it is true, the
        /// "off" one otherwise. The title is the window title, and 5000 ms is the requested display
        /// time.
        /// </summary>
        private void ShowBalloonTip()
        {
            _notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
            _notifyIcon.BalloonTipTitle = this.Title;
            string autoCheckOff = DPApplication.GetAppResource("strBalloonTipOff");
            string autoCheckOn = DPApplication.GetAppResource("strBalloonTipOn");
            if (GlobalSettings.Current.AutoCheck)
            {
                _notifyIcon.BalloonTipText = autoCheckOn;
            }
            else
            {
                _notifyIcon.BalloonTipText = autoCheckOff;
            }
            _notifyIcon.ShowBalloonTip(5000);
        }

        /// <summary>
        /// IsBusy is excluded, so busy flags toggled during processing raise no balloons; a change
        /// such as AutoCheck does.
        /// </summary>
        void GlobalSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsBusy")
            {
                ShowBalloonTip();
            }
        }

        /// <summary>
        /// The HwndSource exists only once the Win32 handle has been created, so the hook is
        /// attached here rather than in the constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            var source = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            if (source != null)
            {
                source.AddHook(WndProc);
            }
        }

        /// <summary>
        /// Hook into the window's message processing to react to the
        /// registered "show first instance" message.
        /// </summary>
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam,
            IntPtr lParam, ref bool handled)
        {
            // Sets handled for the registered message only; every other message passes on to WPF's
            // normal processing.
            if (msg == WM_SHOWFIRSTINSTANCE)
            {
                ShowBalloonTip();
                handled = true;
            }
            return IntPtr.Zero;
        }
        protected override void OnStateChanged(EventArgs e)
        {
            // Hiding removes the window from the taskbar, leaving only the tray icon to bring it
            // back.
            if (WindowState == WindowState.Minimized)
            {
                this.Hide();
                ShowBalloonTip();
            }
            else
            {
                lastWindowState = WindowState;
            }

            // Each time the window becomes visible or changes state, ExceptionHandler gets a
            // chance to show its error box.
            if (WindowState != WindowState.Minimized)
            {
                ExceptionHandler.ShowErrorMessageBox();
            }
        }

        private void OnNotifyIconDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Right-button double-clicks are ignored.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.Show();
                WindowState = lastWindowState;
            }
        }

        /// <summary>
        /// Handler for the tray menu's "Setting..." item; it restores the last state, as a
        /// double-click does.
        /// </summary>
        private void OnOpenClick(object sender, EventArgs e)
        {
            this.Show();
            WindowState = lastWindowState;
            ExceptionHandler.ShowErrorMessageBox();
        }

        /// <summary>
        /// Window_Closing cancels every close, so this menu item is the path that ends the
        /// application.
        /// </summary>
        private void OnExitClick(object sender, EventArgs e)
        {
            App.Current.Shutdown();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close and then minimising sends control through OnStateChanged, which
            // hides the window to the tray.
            e.Cancel = true;
            WindowState = WindowState.Minimized;

        }

        /// <summary>
        /// Close here reaches Window_Closing, so OK hides the window rather than closing it.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// The "Check" tray menu item runs this. HasError is read after the join, so any errors
        /// raised during processing decide between the error box and the success message.
        /// </summary>
        private void OnCheckAtOnce_Click(object sender, EventArgs e)
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            // Processing runs on a separate thread; it is joined so that the cursor reset, error
            // check and success message below run once processing has finished.
            Thread _checkThread = new Thread(new ThreadStart(FilesProcessor.ProcessXMLFilesInCurrentDirectory));
            _checkThread.Priority = System.Threading.ThreadPriority.Highest;
            _checkThread.Start();
            _checkThread.Join();

            System.Windows.Input.Mouse.OverrideCursor = null;
            if (ExceptionHandler.HasError)
            {
                ExceptionHandler.ShowErrorMessageBox();
            }
            else
            {
                string textContent = DPApplication.GetAppResource("strCheck");
                string caption = DPApplication.GetAppResource("strSuccessful");
                System.Windows.MessageBox.Show(textContent, caption, System.Windows.MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// The dialog starts at the current path only when that path is non-empty and exists.
        /// Cancelling leaves the text and the settings unchanged.
        /// </summary>
        private void btnBrowsePathToMonitor_Click(object sender, RoutedEventArgs e)
        {
            var FolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            FolderBrowserDlg.Description = "Please choose a directory.";

            if (txtPathToMonitor.Text != string.Empty && System.IO.Directory.Exists(txtPathToMonitor.Text))
            {
                FolderBrowserDlg.SelectedPath = txtPathToMonitor.Text;
            }
            if (FolderBrowserDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtPathToMonitor.Text = FolderBrowserDlg.SelectedPath;
                // The box's binding writes to the settings on losing focus only, so the chosen folder is pushed now.
                txtPathToMonitor.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).UpdateSource();
            }
        }

        private void btnBrowsePathofDisposition_Click(object sender, RoutedEventArgs e)
        {
            var FolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            FolderBrowserDlg.Description = "Please choose a directory.";

            if (txtPathofDisposition.Text != string.Empty && System.IO.Directory.Exists(txtPathofDisposition.Text))
            {
                FolderBrowserDlg.SelectedPath = txtPathofDisposition.Text;
            }
            if (FolderBrowserDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtPathofDisposition.Text = FolderBrowserDlg.SelectedPath;
                // Pushes the chosen folder to the bound settings at once, as the monitor path
                // handler does.
                txtPathofDisposition.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).UpdateSource();
            }
        }

        

        /// <summary>
        /// The editor works on a copy, so cancelling leaves the settings untouched. Only a true
        /// result copies the type and the connection parameters back and saves them.
        /// </summary>
        private void btnSpecifyDatabase_Click(object sender, RoutedEventArgs e)
        {
            DPDatabaseOption dbOption = new DPDatabaseOption();
            dbOption.DatabaseType = GlobalSettings.Current.DatabaseOption.DatabaseType;
            dbOption.ConnectionPara = GlobalSettings.Current.DatabaseOption.ConnectionPara;

            if (DataPageDataContext.EditDatabaseOption(ref dbOption))
            {
                GlobalSettings.Current.DatabaseOption.DatabaseType = dbOption.DatabaseType;
                GlobalSettings.Current.DatabaseOption.ConnectionPara = dbOption.ConnectionPara;
                GlobalSettings.Current.Save();
            }
        }

        /// <summary>
        /// Activating the window also gives ExceptionHandler a chance to show pending errors.
        /// </summary>
        private void OnActivated(object sender, EventArgs e)
        {
            ExceptionHandler.ShowErrorMessageBox();
        }

        private void AddNotifyIcon()
        {
            _notifyIcon.Text = "PC-DIMS Statistics to Database";
            // The icon is read from a resource embedded in this assembly through a pack component
            // path.
            _notifyIcon.Icon = new System.Drawing.Icon(DPApplication.GetResourceStream("/" + "PCDMISXMLSTATSTODATABASE" + ";component/PCDMIS_WebReporter.ico"));
            _notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
            _notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnNotifyIconDoubleClick);
            // The context menu gives the only tray access to checking and exiting. The window
            // itself is reached there or by a double-click.
            _notifyIcon.ContextMenu = CreateContextMenu();
            _notifyIcon.Visible = true;
        }

        /// <summary>
        /// Items are added in display order: Setting..., Check, Exit.
        /// </summary>
        private System.Windows.Forms.ContextMenu CreateContextMenu()
        {
            var _menu = new System.Windows.Forms.ContextMenu();
            var menuItem = new System.Windows.Forms.MenuItem();
            menuItem.Text = "Setting...";
            menuItem.Click += new EventHandler(OnOpenClick);
            _menu.MenuItems.Add(menuItem);

            var menuItem1 = new System.Windows.Forms.MenuItem();
            menuItem1.Text = "Check";
            menuItem1.Click += new EventHandler(OnCheckAtOnce_Click);
            _menu.MenuItems.Add(menuItem1);

            var menuItem2 = new System.Windows.Forms.MenuItem();
            menuItem2.Text = "Exit";
            menuItem2.Click += new EventHandler(OnExitClick);

            _menu.MenuItems.Add(menuItem2);
            return _menu;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Close();
            // Disposing removes the icon from the notification area once the window has closed.
            _notifyIcon.Dispose();
        }


    }
}
