/*
 * Reads and stores a printer's default device mode through the spooler. The device mode is the
 * public DEVMODE followed by the driver's private part, handed on as one block of bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Garderio.PrinterSDK
{
    /// <summary>
    /// Access to the default device mode of a printer
    /// </summary>
    internal class CPrinterDevmode : PrinterBase
    {
        /// <summary>
        /// DocumentProperties mode: write the device mode to the output buffer
        /// </summary>
        private const int DM_OUT_BUFFER = 2;

        /// <summary>
        /// Retrieves or modifies printer initialization information.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "DocumentProperties", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int DocumentProperties(IntPtr hWnd, IntPtr hPrinter, [MarshalAs(UnmanagedType.LPTStr)] string pDeviceName,
            IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

        /// <summary>
        /// Sets the data for a specified printer; level 9 is the printer's default device mode.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "SetPrinter", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool SetPrinter(IntPtr hPrinter, uint Level, ref IntPtr pPrinter, uint Command);

        /// <summary>
        /// A constructor
        /// </summary>
        /// <param name="printerName">Name of printer as shown in printers folder</param>
        internal CPrinterDevmode(String printerName)
            : base(printerName)
        {
        }

        /// <summary>
        /// Reads the default device mode of the printer.
        /// </summary>
        /// <param name="hPrinter">Printer handle</param>
        /// <returns>The whole device mode, null when the printer gives none</returns>
        internal byte[] GetDefaultDevmode(IntPtr hPrinter)
        {
            byte[] devmode = null;
            // With no buffers the call returns the size the device mode needs.
            int iSize = DocumentProperties(IntPtr.Zero, hPrinter, this.m_printerName, IntPtr.Zero, IntPtr.Zero, 0);
            if (iSize > 0)
            {
                IntPtr pDevmode = Marshal.AllocHGlobal(iSize);
                if (DocumentProperties(IntPtr.Zero, hPrinter, this.m_printerName, pDevmode, IntPtr.Zero, DM_OUT_BUFFER) > 0)
                {
                    devmode = new byte[iSize];
                    Marshal.Copy(pDevmode, devmode, 0, iSize);
                }
                Marshal.FreeHGlobal(pDevmode);
            }
            return devmode;
        }

        /// <summary>
        /// Stores a device mode as the printer's default.
        /// </summary>
        /// <param name="hPrinter">Printer handle</param>
        /// <param name="pDevmode">Pointer to the device mode; as a PRINTER_INFO_9 it is passed by reference</param>
        /// <returns>True when the spooler stored it</returns>
        internal bool SetPrinterDefaultDevMode(IntPtr hPrinter, ref IntPtr pDevmode)
        {
            return SetPrinter(hPrinter, 9, ref pDevmode, 0);
        }
    }
}
