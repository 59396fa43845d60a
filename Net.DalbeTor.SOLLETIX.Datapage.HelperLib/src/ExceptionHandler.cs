using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// Collects the errors of the whole application so that they can be shown to the user later,
    /// once. ThrowException records the error and returns, so the caller carries on; only while
    /// IsRethrow is set does it throw the error on to the caller after recording it.
    /// </summary>
    public static class ExceptionHandler
    {
        private static readonly List<Exception> _errors = new List<Exception>();

        public static bool IsRethrow { get; set; }

        public static bool HasError
        {
            get
            {
                lock (_errors)
                {
                    return _errors.Count > 0;
                }
            }
        }

        public static void ThrowException(Exception ex)
        {
            lock (_errors)
            {
                _errors.Add(ex);
            }
            if (IsRethrow)
            {
                throw ex;
            }
        }

        public static void ThrowException(string message)
        {
            ThrowException(new Exception(message));
        }

        public static void ShowErrorMessageBox()
        {
            ShowErrorMessageBox("Error");
        }

        /// <summary>
        /// Shows the recorded errors in one message box under the given caption and forgets them.
        /// With nothing recorded, nothing is shown.
        /// </summary>
        public static void ShowErrorMessageBox(string caption)
        {
            string text;
            lock (_errors)
            {
                if (_errors.Count == 0)
                {
                    return;
                }
                text = string.Join(Environment.NewLine, _errors.Select(e => e.Message));
                _errors.Clear();
            }
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
