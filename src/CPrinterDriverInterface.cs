/*
 * Loads the printer driver's configuration library, found through the spooler's level-2 driver
 * information, and calls its single exported entry point. A BSTR operation name tells that entry
 * point whether to select a ribbon, turn a device mode into XML, or turn XML into a device mode.
 * Every conversion calls Initialize first, which finds the config file path, loads the library and
 * stores the export's address in m_fpnInterface. That one address is then cast to a different
 * delegate for each operation. Device modes travel as global memory that is locked around each
 * driver call, and the file variants read or write XML text before handing off to the Ex methods.
 * Passthrough commands go through WrapIBidi instead of the library.
 */
using System;
using System.Runtime.InteropServices;

namespace Garderio.PrinterSDK
{
    /// <summary>
    /// A proxy class to the printer-driver interface
    /// </summary>
    internal class CPrinterDriverInterface : PrinterBase
    {
        /// <summary>
        /// Desired driver interface function name
        /// </summary>
        private static String FSDK_DI_DRIVER_INTERFACE = "FSDKDriverInterface";
        
        /// <summary>
        /// Printer device mode
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct DEVMODE
        {
            /// <summary>
            /// These fixed character counts, marshalled as Unicode, make each name field 64 bytes
            /// wide. That keeps later fields such as dmSize and dmDriverExtra at the offsets the
            /// native device mode uses, so PtrToStructure reads them correctly.
            /// </summary>
            public const int CCHDEVICENAME = 32;
            public const int CCHFORMNAME = 32;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public String dmDeviceName;
            public Int16 dmSpecVersion;
            public Int16 dmDriverVersion;
            /// <summary>
            /// DevmodeToXMLEx adds dmSize to dmDriverExtra to find the full length of a device
            /// mode, because the driver-private bytes follow the public part.
            /// </summary>
            public Int16 dmSize;
            public Int16 dmDriverExtra;
            public Int32 dmFields;
            public Int16 dmOrientation;
            public Int16 dmPaperSize;
            public Int16 dmPaperLength;
            public Int16 dmPaperWidth;
            public Int16 dmScale;
            public Int16 dmCopies;
            public Int16 dmDefaultSource;
            public Int16 dmPrintQuality;
            public Int16 dmColor;
            public Int16 dmDuplex;
            public Int16 dmYResolution;
            public Int16 dmTTOption;
            public Int16 dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
            public String dmFormName;
            public Int16 dmLogPixels;
            public Int32 dmBitsPerPel;
            public Int32 dmPelsWidth;
            public Int32 dmPelsHeight;
            public Int32 dmDisplayFlags;
            public Int32 dmDisplayFrequency;
            public Int32 dmICMMethod;
            public Int32 dmICMIntent;
            public Int32 dmMediaType;
            public Int32 dmDitherType;
            public Int32 dmReserved1;
            public Int32 dmReserved2;
            public Int32 dmPanningWidth;
            public Int32 dmPanningHeight;
        }

        /// <summary>
        /// Additionally information about drivers
        /// </summary>
        internal struct DRIVER_INFO_2
        {
            /// <summary>
            /// The fields follow the spooler's level-2 driver record in order, so PtrToStructure
            /// can read it straight out of the buffer. Only pConfigFile, the path of the library
            /// that Initialize loads, is used here.
            /// </summary>
            internal uint cVersion;
            [MarshalAs(UnmanagedType.LPTStr)]
            internal string pName;
            [MarshalAs(UnmanagedType.LPTStr)]
            internal string pEnvironment;
            [MarshalAs(UnmanagedType.LPTStr)]
            internal string pDriverPath;
            [MarshalAs(UnmanagedType.LPTStr)]
            internal string pDataFile;
            [MarshalAs(UnmanagedType.LPTStr)]
            internal string pConfigFile;
        }

        /// <summary>
        /// Locks a global memory object and returns a pointer to the first byte of the object's memory block.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError=true, ExactSpelling=true,
                                        CharSet=CharSet.Auto,
                                        CallingConvention=CallingConvention.StdCall)]
        private static extern IntPtr GlobalLock(IntPtr hMem);

        /// <summary>
        /// Decrements the lock count associated with a memory object that was allocated with GMEM_MOVEABLE.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError=true, ExactSpelling=true,
                                       CharSet=CharSet.Auto,
                                       CallingConvention=CallingConvention.StdCall)]
        private static extern IntPtr GlobalUnlock(IntPtr hMem);

        /// <summary>
        /// Frees the specified global memory object and invalidates its handle.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError=true, ExactSpelling=true,
                                    CharSet=CharSet.Auto,
                                    CallingConvention=CallingConvention.StdCall)]
        private static extern Int32 GlobalFree(IntPtr hMem);

        /// <summary>
        /// Retrieves driver data for a printer.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "GetPrinterDriver", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int GetPrinterDriver(IntPtr hPrinter,[In, MarshalAs(UnmanagedType.LPTStr)] string pEnvironment, uint Level, IntPtr pDriverInfo, uint cbBuf, out uint pcbNeeded);

        /// <summary>
        /// Loads the specified module into the address space of the calling process.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string dllToLoad);

        /// <summary>
        /// Retrieves the address of an exported function or variable from the specified dynamic-link library (DLL).
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        /// <summary>
        /// Frees the loaded dynamic-link library (DLL) module and, if necessary, decrements its reference count.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Desired driver interface function prototype: AutoRibbonSelect
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int DriverInterfaceAutoRibbonSelect(IntPtr functionName, ref IntPtr pbstrReturn, IntPtr bstrPrinterName,
        ref IntPtr hPrinter, IntPtr pdm);
        
        /// <summary>
        /// Desired driver interface function prototype: DevmodeToXML
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int DriverInterfaceDevmodeToXML(IntPtr functionName, ref IntPtr pbstrReturn, IntPtr bstrPrinterName,
        ref IntPtr pbstrXML, IntPtr pdm);

         /// <summary>
        /// Desired driver interface function prototype: XMLToDevmode
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int DriverInterfaceXMLToDevmode(IntPtr functionName, ref IntPtr pbstrReturn, IntPtr bstrPrinterName,
        IntPtr pbstrXML, IntPtr pdm);

         /// <summary>
        /// Constant name of driver interface function: AutoRibbonSelect
        /// </summary>
        private const string FSDK_DI_AUTO_RIBBON_SELECT = "AutoRibbonSelect";
        
         /// <summary>
        /// Constant name of driver interface function: XMLToDevmode
        /// </summary>
        private const string FSDK_DI_XML_TO_DEVMODE = "XMLToDevmode";
        
        /// <summary>
        /// Constant name of driver interface function: DevmodeToXML
        /// </summary>
        private const string FSDK_DI_DEVMODE_TO_XML = "DevmodeToXML";
        
        /// <summary>
        /// A handle to a DLL library file
        /// </summary>
        private IntPtr m_hinstLib;
        
        /// <summary>
        /// Function address
        /// </summary>
        private IntPtr m_fpnInterface;
        
        /// <summary>
        /// A constructor
        /// </summary>
        /// <param name="printerName">Name of printer to talk to</param>
        internal CPrinterDriverInterface(String printerName)
            : base(printerName)
        {
            // Both handles start at zero. Initialize fills them in, and the finalizer frees the
            // library only when m_hinstLib is non-zero.
            m_hinstLib = IntPtr.Zero;
            m_fpnInterface = IntPtr.Zero;
        }

        /// <summary>
        /// A destructor
        /// </summary>
        ~CPrinterDriverInterface()
        {
            // The finalizer releases the loaded library only when an earlier Initialize call
            // managed to load it.
            if (m_hinstLib != IntPtr.Zero)
            {
                FreeLibrary(m_hinstLib);
            }
        }

        /// <summary>
        /// Locates and initializes driver interface function
        /// </summary>
        internal bool Initialize()
        {
            // The else-if chain runs each step only when the previous one succeeded. A missing
            // config path skips LoadLibrary, and a failed load skips GetProcAddress.
            bool success = true;
            string configFile;

            //Loads the specified module into the address space of the calling process.
            if ((configFile = GetConfigFile()) == null)
            { success = false; }

            else if (m_hinstLib == IntPtr.Zero && (m_hinstLib = LoadLibrary(configFile)) == IntPtr.Zero)
            {
                // GetLastError is called right after the failed LoadLibrary, before any other API
                // call can overwrite the thread's last error. Its result is not kept here.
                PrinterBase.GetLastError();
                success = false;
            }

            //Retrieves the address of an exported function or variable from the specified dynamic-link library (DLL).
            else if ((m_fpnInterface = GetProcAddress(m_hinstLib, CPrinterDriverInterface.FSDK_DI_DRIVER_INTERFACE)) == IntPtr.Zero)
            {
                success = false;
            }

            // This is true only if the path was found, the library loaded and the export resolved.
            // m_fpnInterface then holds the address that every driver operation casts to its own
            // delegate.
            return success;
        }

        /// <summary>
        /// To calls AutoRibbonSelect method in the driver
        /// </summary>
        internal bool AutoRibbonSelect()
        {
            // Reads the printer's default device mode, lets the driver choose the ribbon in a copy
            // of it, and writes the changed copy back as the default only when the driver returns
            // zero.
            bool success = true;
            Byte[] devmode;
            IntPtr hPrinter = new IntPtr();

            if (Initialize())
            {
                //Converts device mode to array of bytes.
                CPrinterDevmode devmodeClass = new CPrinterDevmode(this.m_printerName);
                // The handle is passed to the driver by reference. Whatever value comes back is
                // the one later used for SetPrinterDefaultDevMode and ClosePrinterHandle.
                hPrinter = PrinterHelper.OpenPrinterHandle(this.m_printerName);
                devmode = devmodeClass.GetDefaultDevmode(hPrinter);
                // The bytes are copied into unmanaged memory so the native driver can read and
                // change the device mode in place through pDevmode.
                IntPtr hDevmode = System.Runtime.InteropServices.Marshal.AllocHGlobal(devmode.Length);
                IntPtr pDevmode = GlobalLock(hDevmode);
                System.Runtime.InteropServices.Marshal.Copy(devmode, 0, pDevmode, devmode.Length);

                //Constructs driver interface function's prototype.
                DriverInterfaceAutoRibbonSelect autoRibbonSelect = (DriverInterfaceAutoRibbonSelect)Marshal.GetDelegateForFunctionPointer(m_fpnInterface, typeof(DriverInterfaceAutoRibbonSelect));
                // This name selects which operation the shared entry point runs. The same pattern
                // is used by the two conversion methods below.
                IntPtr functionName = Marshal.StringToBSTR(CPrinterDriverInterface.FSDK_DI_AUTO_RIBBON_SELECT);
                IntPtr pbstrReturn = IntPtr.Zero;
                IntPtr bstrPrinterName = Marshal.StringToBSTR(this.m_printerName);


                //Calling driver interface function.
                int ret = autoRibbonSelect(functionName, ref pbstrReturn, bstrPrinterName, ref hPrinter, pDevmode);
                //Copies modified devmode.
                if (ret == 0)
                {
                    // The driver's edits are in the block at pDevmode, so that block is what gets
                    // stored as the printer default.
                    devmodeClass.SetPrinterDefaultDevMode(hPrinter, ref pDevmode);
                }
                else
                {
                    success = false;
                }
                // Unlocking and closing happen on both outcomes, so a failed ribbon selection
                // still releases the printer handle.
                GlobalUnlock(hDevmode);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(hDevmode);
                Marshal.FreeBSTR(functionName);
                Marshal.FreeBSTR(bstrPrinterName);
                Marshal.FreeBSTR(pbstrReturn);
                PrinterHelper.ClosePrinterHandle(hPrinter);

            }
            else
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Call DevmodeToXML method and write result in file.
        /// </summary>
        /// <param name="strFileName">file to write to</param>
        /// <param name="pdm">Printer devmode</param>
        internal bool DevmodeToXML(String strFileName, IntPtr pdm)
        {
            // Converts the device mode to an XML string and saves it to a file. Success requires a
            // non-null XML string.
            bool success = true;
            String xmlData = null;

            // If Initialize fails, xmlData stays null and no file is created. If the driver
            // returns non-zero but still produces text, the file is written and false is returned.
            success = DevmodeToXMLEx(ref xmlData, pdm);
            if (xmlData == null)
            {
                success = false;
            }
            else
            {
                // FileMode.Create truncates an existing file, so earlier contents are replaced
                // rather than appended to.
                System.IO.FileStream scriptFile = new System.IO.FileStream(strFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                using (System.IO.StreamWriter swriter = new System.IO.StreamWriter(scriptFile))
                {
                    swriter.Write(xmlData);
                }
            }

            return success;
        }

        /// <summary>
        /// Calls DevmodeToXML method and returns converted printing definition XML.
        /// </summary>
        /// <param name="pbstrXML">Where to write PDXML string</param>
        /// <param name="pdm">Printer devmode</param>
        internal bool DevmodeToXMLEx(ref String pbstrXML, IntPtr pdm)
        {
            bool success = true;
            if (Initialize())
            {
                //Converts device mode to array of bytes.
                IntPtr pDevmode = GlobalLock(pdm);
                // The fixed header is read first, only to learn dmSize and dmDriverExtra.
                DEVMODE devmodeStr = (DEVMODE)System.Runtime.InteropServices.Marshal.PtrToStructure(pDevmode, typeof(DEVMODE));
                // For example, a dmSize of 220 and a dmDriverExtra of 1000 give a 1220-byte array
                // covering the public part and the driver data.
                Byte[] devmode = new Byte[devmodeStr.dmSize + devmodeStr.dmDriverExtra];
                System.Runtime.InteropServices.Marshal.Copy(pDevmode, devmode, 0, devmode.Length);
               
                //Constructs driver interface function's prototype.
                DriverInterfaceDevmodeToXML devmodeToXML = (DriverInterfaceDevmodeToXML)Marshal.GetDelegateForFunctionPointer(m_fpnInterface, typeof(DriverInterfaceDevmodeToXML));
                IntPtr functionName = Marshal.StringToBSTR(CPrinterDriverInterface.FSDK_DI_DEVMODE_TO_XML);
                IntPtr pbstrReturn = IntPtr.Zero;
                IntPtr bstrPrinterName = Marshal.StringToBSTR(this.m_printerName);
                // The caller's string goes in as a BSTR and the pointer is passed by reference so
                // the driver can replace it with the XML output. A null input gives IntPtr.Zero.
                IntPtr pbstrXMLLocal = Marshal.StringToBSTR(pbstrXML);

                //Calling driver interface function.
                int ret = devmodeToXML(functionName, ref pbstrReturn, bstrPrinterName, ref pbstrXMLLocal, pDevmode);

                // The handle is unlocked before ret is checked, so both the success and failure
                // paths leave the lock count balanced.
                GlobalUnlock(pdm);
                if (ret != 0)
                {
                    success = false;
                }
                // The output is read back even when ret is non-zero, so the caller may receive
                // text together with a false result.
                pbstrXML = Marshal.PtrToStringBSTR(pbstrXMLLocal);
                // As with any in/out BSTR, the driver frees the string it replaces, so only the one it
                // returns is freed here.
                Marshal.FreeBSTR(pbstrXMLLocal);
                Marshal.FreeBSTR(functionName);
                Marshal.FreeBSTR(bstrPrinterName);
                Marshal.FreeBSTR(pbstrReturn);
            }
            else
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Reads document from file and calls XMLToDevmode.
        /// </summary>
        /// <param name="strFileName">File name where to read from</param>
        /// <param name="hDevmode">Printer Devmode handler</param>
        internal bool XMLToDevmode(String strFileName, IntPtr hDevmode)
        {
            bool success = true;
            string strXML = null;
            // FileMode.Open throws if the file does not exist. Nothing here catches that, so the
            // exception reaches the caller before any driver call.
            System.IO.FileStream scriptFile = new System.IO.FileStream(strFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.StreamReader streader = new System.IO.StreamReader(scriptFile);
            // The whole file is read as one string, which is then handed to the driver unchanged.
            strXML = streader.ReadToEnd();

            success = XMLToDevmodeEx(strXML, hDevmode);
            // The reader is closed only after the conversion returns. An exception thrown by
            // XMLToDevmodeEx skips this line.
            streader.Close();
            return success;
        }

        /// <summary>
        /// Calls XMLToDevmode driver interface function.
        /// </summary>
        /// <param name="strXML">Printing definition xml</param>
        /// <param name="hDevmode">Printer Devmode handler</param>
        internal bool XMLToDevmodeEx(String strXML, IntPtr hDevmode)
        {
            bool success = true;
            if (Initialize())
            {
                // Locking turns the global memory handle into the pointer that the driver fills
                // with the settings parsed from the XML. hDevmode therefore has to be a global
                // memory handle big enough for the driver's device mode.
                IntPtr pDevmode = GlobalLock(hDevmode);
             
                //Constructs driver interface function's prototype.
                IntPtr functionName = Marshal.StringToBSTR(CPrinterDriverInterface.FSDK_DI_XML_TO_DEVMODE);
                IntPtr pbstrReturn = IntPtr.Zero;
                IntPtr bstrPrinterName = Marshal.StringToBSTR(this.m_printerName);
                // Unlike DevmodeToXMLEx, the XML is passed by value, because the driver only reads
                // it here.
                IntPtr pbstrXML = Marshal.StringToBSTR(strXML);
                DriverInterfaceXMLToDevmode xmlToDevmode = (DriverInterfaceXMLToDevmode)Marshal.GetDelegateForFunctionPointer(m_fpnInterface, typeof(DriverInterfaceXMLToDevmode));

                //Calling driver interface function.
                int ret = xmlToDevmode(functionName, ref pbstrReturn, bstrPrinterName, pbstrXML, pDevmode);

                // The handle is unlocked before the result is checked, so the pointer is released
                // on both outcomes.
                GlobalUnlock(hDevmode);
                Marshal.FreeBSTR(pbstrXML);
                Marshal.FreeBSTR(functionName);
                Marshal.FreeBSTR(bstrPrinterName);
                Marshal.FreeBSTR(pbstrReturn);
                if (ret != 0)
                {
                    success = false;
                }
            }
            else
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Returns property configuration configuration file name. 
        /// </summary>
        /// <returns>The configuration file name property.</returns>
        private string GetConfigFile()
        {
            // String.Empty is returned whenever the second GetPrinterDriver call fails, because
            // this is the only fallback value.
            String configFile = String.Empty;
            uint numBytes;
            IntPtr hPrinter = new IntPtr();

            // The printer is opened separately here and closed before returning, so this method
            // does not depend on any handle held by its callers.
            hPrinter = PrinterHelper.OpenPrinterHandle(this.m_printerName);

            //The first call to determine the size of DRIVER_INFO_2 structure.
            int ret = GetPrinterDriver(hPrinter,
                                        null,
                                        2,
                                        IntPtr.Zero,
                                        0,
                                        out numBytes);

            //Allocating memory to DRIVER_INFO_2 structure.
            IntPtr pMyBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)numBytes);

            //The second call to get all drivers information.
            ret = GetPrinterDriver(hPrinter,
                                   null,
                                   2,
                                   pMyBuffer,
                                   numBytes,
                                   out numBytes);

            // GetPrinterDriver returns non-zero on success. Only then is the buffer parsed.
            if (ret != 0)
            {
                // PtrToStructure copies the pointed-to strings into managed strings. That is why
                // configFile stays valid after the buffer is freed below.
                DRIVER_INFO_2 driverInfo = (DRIVER_INFO_2)System.Runtime.InteropServices.Marshal.PtrToStructure(pMyBuffer, typeof(DRIVER_INFO_2));
                int x = driverInfo.pConfigFile.Length;
                configFile = driverInfo.pConfigFile;
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pMyBuffer);
            PrinterHelper.ClosePrinterHandle(hPrinter);

            return configFile;


        }

        /// <summary>
        /// Passthrough an APDU command to printer
        /// </summary>
        /// <param name="utilityCommand">APDU data for printer</param>
        /// <param name="APDU">Whether to pass through APDU (vs regular passthrough)</param>
        /// <returns>APDU response</returns>
        internal byte[] PassthroughAPDU(byte[] utilityCommand, bool APDU)
        {
            String subMessageName;
            byte[] ret = null;
            try
            {
                // The flag only chooses the bidirectional sub-message name. Both names carry the
                // same command bytes.
                if (APDU)
                {
                    subMessageName = "\\Printer.Garderio.Passthrough:APDU";
                }
                else
                {
                    subMessageName = "\\Printer.Garderio.Passthrough";
                }
                // A new WrapIBidi is created for each call, and PerformWholeSequence returns the
                // printer's reply bytes.
                WrapIBidi ibidi = new WrapIBidi(m_printerName);
                ret = ibidi.PerformWholeSequence(subMessageName, utilityCommand);
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Passthrough an EX command to printer
        /// </summary>
        /// <param name="utilityCommand">EX data for printer</param>
        /// <returns>EX response</returns>
        internal byte[] PassthroughEx(byte[] utilityCommand)
        {
            // This always sends the command with the APDU sub-message name, so the reply and the
            // null-on-failure behaviour match PassthroughAPDU with true.
            byte[] ret = PassthroughAPDU(utilityCommand, true);

            return ret;
        }

    }
}
