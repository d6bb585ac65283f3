/*
 * Reads and writes the values a printer keeps in the Windows spooler: the printer's status monitor
 * answers the live ones, and the spooler stores the settings. Every call opens the printer by name,
 * does its one spooler call and closes the printer again. Values are raw bytes; GetPrinterData
 * gives them as ASCII text, the form of the numbers and "Label=value;" lists the callers parse.
 */
namespace Garderio.PrinterSDK
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// The activity the printer is currently performing.
    /// </summary>
    public enum CurrentActivity
    {
        /// <summary> Current state is unmapped by SDK = -2.</summary>
        CurrentActivityUnmapped = -2,
        /// <summary>Current state is unknown = -1.</summary>
        CurrentActivityUnknown = -1,
        /// <summary> Printer is idle.</summary>
        CurrentActivityIdle = 0,
        /// <summary> Printer is ready.</summary>
        CurrentActivityReady = 1,
        /// <summary> Printer is printing.</summary>
        CurrentActivityPrinting = 2,
        /// <summary> Printer has been paused.</summary>
        CurrentActivityPaused = 3,
        /// <summary> Waiting for eject.</summary>
        CurrentActivityWaitingForEject = 4,
        /// <summary> The current job has been cancelled</summary>
        CurrentActivityCancel = 5,
        /// <summary> Printer has an fatal error</summary>
        CurrentActivityException = 6,
        /// <summary> Card is in the hopper </summary>
        CurrentActivityCardHopper = 20,
        /// <summary> Card is feeding to printhead feed location. </summary>
        CurrentActivityCardFeeding = 21,
        /// <summary> Printer is flipping the card</summary>
        CurrentActivityCardFlipping = 22,
        /// <summary> Card eject</summary>
        CurrentActivityCardEjecting = 23,
        /// <summary> Card handoff</summary>
        CurrentActivityCardHandoff = 24,
        /// <summary> Waiting to encode. </summary>
        CurrentActivityEncodeWait = 30,
        /// <summary> Encoding magnetic stripe </summary>
        CurrentActivityEncodeMagStrip = 31,
        /// <summary>  Encoding contact smart card </summary>
        CurrentActivityEncodeContact = 32,
        /// <summary> Encoding contactless smart card </summary>
        CurrentActivityEncodeContactless = 33,
        /// <summary> Encoding proximity card</summary>
        CurrentActivityEncodeProx = 34,
        /// <summary> Heating up</summary>
        CurrentActivityTransferHeating = 70,
        /// <summary> Cooling down</summary>
        CurrentActivityTransferCooling = 71,
        /// <summary> Maintaining temperature</summary>
        CurrentActivityTransferBusy = 72,
        /// <summary> Waiting on hot laminator</summary>
        CurrentActivityLamWaiting = 90,
        /// <summary> Utility command</summary>	
        CurrentActivityUtilityCommand = 91,
        /// <summary> Busy - Used when the printer status is unknown by the SDK and thus is in an unmapped state</summary>
        CurrentActivityBusy = 92
    }

    /// <summary>
    /// Internal definition of Current Activity 
    /// </summary>
    internal enum FSDK_CURRENT_ACTIVITY
    {
        eFSDKCurrentActivityUnmapped = -2,
        eFSDKCurrentActivityUnknown = -1,
        eFSDKCurrentActivityIdle = 0,
        eFSDKCurrentActivityReady = 1,
        eFSDKCurrentActivityPrinting = 2,
        eFSDKCurrentActivityPaused = 3,
        eFSDKCurrentActivityWaitingForEject = 4,
        eFSDKCurrentActivityCancel = 5,
        eFSDKCurrentActivityException = 6,
        eFSDKCurrentActivityCardHopper = 20,
        eFSDKCurrentActivityCardFeeding = 21,
        eFSDKCurrentActivityCardFlipping = 22,
        eFSDKCurrentActivityCardEjecting = 23,
        eFSDKCurrentActivityCardHandoff = 24,
        eFSDKCurrentActivityEncodeWait = 30,
        eFSDKCurrentActivityEncodeMagStrip = 31,
        eFSDKCurrentActivityEncodeContact = 32,
        eFSDKCurrentActivityEncodeContactless = 33,
        eFSDKCurrentActivityEncodeProx = 34,
        eFSDKCurrentActivityTransferHeating = 70,
        eFSDKCurrentActivityTransferCooling = 71,
        eFSDKCurrentActivityTransferBusy = 72,
        eFSDKCurrentActivityLamWaiting = 90, // Waiting on hot laminator
        eFSDKCurrentActivityUtilityCommand = 91, // Utility command
        eFSDKCurrentActivityBusy = 92  	  // Busy - Used when the printer status is unknown by the SDK and thus is in an unmapped state	
    }

    /// <summary>
    /// Static helpers over the spooler's printer functions.
    /// </summary>
    internal static class PrinterHelper
    {
        #region Win32

        /// <summary>
        /// Type of the values SetPrinterData writes.
        /// </summary>
        private const uint REG_BINARY = 3;

        /// <summary>
        /// GetPrinterData's answer when the buffer is too small for the value.
        /// </summary>
        private const int ERROR_MORE_DATA = 234;

        /// <summary>
        /// SetPrinter command that deletes all print jobs in the printer.
        /// </summary>
        private const uint PRINTER_CONTROL_PURGE = 3;

        /// <summary>
        /// Access that setting values and purging the queue need.
        /// </summary>
        private const int PRINTER_ALL_ACCESS = 0x000F000C;

        /// <summary>
        /// Default data type, device mode and access of an opened printer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct PRINTER_DEFAULTS
        {
            internal IntPtr pDatatype;
            internal IntPtr pDevMode;
            internal int DesiredAccess;
        }

        /// <summary>
        /// Printer information level 5, the smallest that names the printer's port.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct PRINTER_INFO_5
        {
            [MarshalAs(UnmanagedType.LPStr)]
            internal string pPrinterName;
            [MarshalAs(UnmanagedType.LPStr)]
            internal string pPortName;
            internal uint Attributes;
            internal uint DeviceNotSelectedTimeout;
            internal uint TransmissionRetryTimeout;
        }

        /// <summary>
        /// Retrieves a handle to the specified printer.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinter", SetLastError = true, CharSet = CharSet.Ansi)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        /// <summary>
        /// Retrieves a handle to the specified printer with the given access.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinter", SetLastError = true, CharSet = CharSet.Ansi)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, ref PRINTER_DEFAULTS pDefault);

        /// <summary>
        /// Closes the specified printer object.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// Retrieves configuration data for the specified printer or print server.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "GetPrinterData", SetLastError = true, CharSet = CharSet.Ansi)]
        private static extern int GetPrinterData(IntPtr hPrinter, string pValueName, out uint pType, byte[] pData, uint nSize, out uint pcbNeeded);

        /// <summary>
        /// Sets the configuration data for a printer or print server.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "SetPrinterData", SetLastError = true, CharSet = CharSet.Ansi)]
        private static extern int SetPrinterData(IntPtr hPrinter, string pValueName, uint Type, byte[] pData, uint cbData);

        /// <summary>
        /// Retrieves information about a specified printer.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "GetPrinter", SetLastError = true, CharSet = CharSet.Ansi)]
        private static extern bool GetPrinter(IntPtr hPrinter, uint Level, IntPtr pPrinter, uint cbBuf, out uint pcbNeeded);

        /// <summary>
        /// Sets the data for a specified printer or pauses, resumes or purges it.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "SetPrinter", SetLastError = true, CharSet = CharSet.Ansi)]
        private static extern bool SetPrinter(IntPtr hPrinter, uint Level, IntPtr pPrinter, uint Command);

        #endregion

        /// <summary>
        /// Opens the named printer.
        /// </summary>
        /// <param name="printerName">Name of printer as shown in printers folder</param>
        /// <returns>The printer handle, IntPtr.Zero when the printer cannot be opened</returns>
        internal static IntPtr OpenPrinterHandle(string printerName)
        {
            IntPtr hPrinter;
            if (!OpenPrinter(printerName, out hPrinter, IntPtr.Zero))
            {
                hPrinter = IntPtr.Zero;
            }
            return hPrinter;
        }

        /// <summary>
        /// Opens the named printer with the access that changing it needs.
        /// </summary>
        /// <param name="printerName">Name of printer as shown in printers folder</param>
        /// <returns>The printer handle, IntPtr.Zero when the printer cannot be opened</returns>
        private static IntPtr OpenPrinterHandleForAdministration(string printerName)
        {
            IntPtr hPrinter;
            PRINTER_DEFAULTS defaults = new PRINTER_DEFAULTS();
            defaults.DesiredAccess = PRINTER_ALL_ACCESS;
            if (!OpenPrinter(printerName, out hPrinter, ref defaults))
            {
                hPrinter = IntPtr.Zero;
            }
            return hPrinter;
        }

        /// <summary>
        /// Closes a printer handle that OpenPrinterHandle gave.
        /// </summary>
        /// <param name="hPrinter">Printer handle, IntPtr.Zero is ignored</param>
        internal static void ClosePrinterHandle(IntPtr hPrinter)
        {
            if (hPrinter != IntPtr.Zero)
            {
                ClosePrinter(hPrinter);
            }
        }

        /// <summary>
        /// Reads a printer value as ASCII text.
        /// </summary>
        /// <param name="printerName">Name of printer as shown in printers folder</param>
        /// <param name="valueName">Name of the value; a live one can be a request to the printer</param>
        /// <param name="bRealTime">True where the value is the printer's live state, answered by its status monitor</param>
        /// <param name="bFromMonitor">Equal to bRealTime at every call</param>
        /// <returns>The text without trailing NULs, null when the printer or the value is missing</returns>
        internal static string GetPrinterData(string printerName, string valueName, bool bRealTime, bool bFromMonitor)
        {
            string strData = null;
            uint uiCount = 0;
            byte[] bData = GetPrinterDataByteArray(printerName, valueName, bRealTime, bFromMonitor, ref uiCount);
            if (bData != null)
            {
                strData = Encoding.ASCII.GetString(bData, 0, (int)uiCount).TrimEnd('\0');
            }
            return strData;
        }

        /// <summary>
        /// Reads a printer value as raw bytes.
        /// </summary>
        /// <param name="printerName">Name of printer as shown in printers folder</param>
        /// <param name="valueName">Name of the value; a live one can be a request to the printer</param>
        /// <param name="bRealTime">True where the value is the printer's live state, answered by its status monitor</param>
        /// <param name="bFromMonitor">Equal to bRealTime at every call</param>
        /// <param name="count">Set to the length of the value</param>
        /// <returns>The value, in an array of even length with room for a terminator past count; null when the printer or the value is missing</returns>
        internal static byte[] GetPrinterDataByteArray(string printerName, string valueName, bool bRealTime, bool bFromMonitor, ref uint count)
        {
            byte[] bData = null;
            uint uiType;
            uint uiNeeded;
            IntPtr hPrinter = OpenPrinterHandle(printerName);
            if (hPrinter != IntPtr.Zero)
            {
                // The first call only asks for the size of the value.
                int iResult = GetPrinterData(hPrinter, valueName, out uiType, null, 0, out uiNeeded);
                if (iResult == ERROR_MORE_DATA || iResult == 0)
                {
                    bData = new byte[(uiNeeded + 2) & ~1u];
                    iResult = GetPrinterData(hPrinter, valueName, out uiType, bData, (uint)bData.Length, out uiNeeded);
                    if (iResult == 0)
                    {
                        count = uiNeeded;
                    }
                    else
                    {
                        bData = null;
                    }
                }
                ClosePrinterHandle(hPrinter);
            }
            return bData;
        }

        /// <summary>
        /// Writes a printer value.
        /// </summary>
        /// <param name="printerName">Name of printer as shown in printers folder</param>
        /// <param name="valueName">Name of the value</param>
        /// <param name="data">Bytes to store</param>
        /// <returns>True when the spooler reports an error, false when the value was written</returns>
        internal static bool SetPrinterData(string printerName, string valueName, byte[] data)
        {
            bool bError = true;
            IntPtr hPrinter = OpenPrinterHandleForAdministration(printerName);
            if (hPrinter != IntPtr.Zero)
            {
                bError = SetPrinterData(hPrinter, valueName, REG_BINARY, data, (uint)data.Length) != 0;
                ClosePrinterHandle(hPrinter);
            }
            return bError;
        }

        /// <summary>
        /// Deletes all print jobs queued on the printer.
        /// </summary>
        /// <param name="printerName">Name of printer as shown in printers folder</param>
        internal static void CancelAllJobs(string printerName)
        {
            IntPtr hPrinter = OpenPrinterHandleForAdministration(printerName);
            if (hPrinter != IntPtr.Zero)
            {
                SetPrinter(hPrinter, 0, IntPtr.Zero, PRINTER_CONTROL_PURGE);
                ClosePrinterHandle(hPrinter);
            }
        }

        /// <summary>
        /// Gets the IP address of the printer's port.
        /// </summary>
        /// <param name="printerName">Name of printer as shown in printers folder</param>
        /// <returns>The address the port is named after, null when the printer cannot be read</returns>
        internal static string GetIPAddress(string printerName)
        {
            string strAddress = null;
            uint uiNeeded;
            IntPtr hPrinter = OpenPrinterHandle(printerName);
            if (hPrinter != IntPtr.Zero)
            {
                GetPrinter(hPrinter, 5, IntPtr.Zero, 0, out uiNeeded);
                IntPtr pBuffer = Marshal.AllocHGlobal((int)uiNeeded);
                if (GetPrinter(hPrinter, 5, pBuffer, uiNeeded, out uiNeeded))
                {
                    PRINTER_INFO_5 info = (PRINTER_INFO_5)Marshal.PtrToStructure(pBuffer, typeof(PRINTER_INFO_5));
                    strAddress = info.pPortName;
                    // A standard TCP/IP port is named "IP_" and the address.
                    if (strAddress != null && strAddress.StartsWith("IP_"))
                    {
                        strAddress = strAddress.Substring(3);
                    }
                }
                Marshal.FreeHGlobal(pBuffer);
                ClosePrinterHandle(hPrinter);
            }
            return strAddress;
        }
    }
}
