/*
 * Process-wide static slots for the encryption helper, serial link, main window and transfer
 * object.
 */
using log4net;
using System;
using System.Windows.Forms;

namespace Jalrorix
{
    partial class AppContext
    {
        public static DESEncrypt DesHelper { get; set; }
        public static UartDataCommunication UartHelper;
        public static Form MainForm;
        public static Transfer DataTransfer;
    }
}
