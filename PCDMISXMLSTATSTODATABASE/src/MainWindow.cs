/*
 * Registers a named Windows message so that the window's message hook can recognise a request to
 * bring forward the running instance.
 */
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using DBHandler;
using System.Windows.Interop;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Media3D;
using System.Windows.Ink;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection.Emit;

#pragma warning disable
namespace PCDMISXMLSTATSTODATABASE
{
    partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        [DllImport("user32", EntryPoint = "RegisterWindowMessage")]
        public static extern int RegisterWindowMessage(string message);

        /// <summary>
        /// RegisterWindowMessage returns the same message number in every process that registers
        /// the same string, so other processes can post this value to the window.
        /// </summary>
        public static readonly int WM_SHOWFIRSTINSTANCE = RegisterWindowMessage("WM_" + "PCDMISXMLSTATSTODATABASE" + "SHOWFIRSTINSTANCE");
    }
}
#pragma warning restore
