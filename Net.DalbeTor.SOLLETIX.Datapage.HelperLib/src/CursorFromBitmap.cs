/*
 * Turns a System.Drawing bitmap into a WPF Cursor by wrapping the bitmap's icon handle in a
 * SafeHandle that destroys the icon when the handle is released.
 */
using System;
using System.Windows.Input;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Interop;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    public class CursorFromBitmap : SafeHandle
    {
        [DllImport("user32")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public static Cursor CreateCursor(Bitmap cursorBitmap)
        {
            CursorFromBitmap cur = new CursorFromBitmap(cursorBitmap);
            return CursorInteropHelper.Create(cur);
        }

        protected CursorFromBitmap(Bitmap cursorBitmap) : 
            base(new IntPtr(-1), true)
        {
            // GetHicon yields a new icon handle, which ReleaseHandle frees through DestroyIcon.
            handle = cursorBitmap.GetHicon();
        }

        protected override bool ReleaseHandle()
        {
            bool res = DestroyIcon(handle);
            // Setting the handle back to -1 makes IsInvalid report true after release.
            handle = new IntPtr(-1);
            return res;
        }

        public override bool IsInvalid
        {
            get { return handle == new IntPtr(-1); }
        }
    }
}
