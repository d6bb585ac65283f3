/*
 * The common base of the classes that talk to one named printer: it keeps the printer's name, and
 * it gives the last Win32 error of the calling thread to code that has just called the system.
 */
using System.Runtime.InteropServices;

namespace Garderio.PrinterSDK
{
    /// <summary>
    /// Base of the classes that work on one printer, named as in the printers folder.
    /// </summary>
    public class PrinterBase
    {
        /// <summary>
        /// Name of the printer as shown in the printers folder
        /// </summary>
        protected internal string m_printerName;

        /// <summary>
        /// Create the base for the named printer.
        /// </summary>
        /// <param name="printerName">Name of printer as shown in printers folder</param>
        public PrinterBase(string printerName)
        {
            m_printerName = printerName;
        }

        /// <summary>
        /// Retrieves the calling thread's last-error code value.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetLastError")]
        private static extern uint Win32GetLastError();

        /// <summary>
        /// Returns the last Win32 error code of the calling thread.
        /// </summary>
        /// <returns>The error code the last failed system call set</returns>
        public static uint GetLastError()
        {
            return Win32GetLastError();
        }
    }
}
