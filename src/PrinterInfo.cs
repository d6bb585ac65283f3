namespace Garderio.PrinterSDK
{
    using System;
    using System.Text;
    using System.Runtime.InteropServices;

    /// <summary>
    /// PrinterInfo primarily provides access to printer query capabilities and driver passthrough method.
    /// </summary>
    public class PrinterInfo : PrinterBase
    {
        #region Private-Variables
        private CPrinterDriverInterface m_pDriverInterface;        // Object to print drivers
        private bool     m_bDeleteCache;        // default delete for temporary printdocument
        enum DEVICE_CAPS
        {
            eMagneticEncoder,
            eFlipperTable,
            eLaminator,
            eLaminator_dual,
            eDualInputHopper,
            eInputOutputHopper,
            eDockingStation,
            eSmartCardEncoder,
            eMifareEncoder,
            eProxEncoder,
            eIClassEncoder,
            eLaserEngraver,
            eLaserEncoder,
            eBarcodeReader,
            eDualOutputHopper,
            e600DPIHead
        }

        /// <summary>
        /// Header of a passthrough APDU command (5 DWORDS).
        /// </summary>
        internal struct SUtilCmdHdr
        {
            [MarshalAs(UnmanagedType.U4)]
            internal uint uiCla;
            [MarshalAs(UnmanagedType.U4)]
            internal uint uiIns;
            [MarshalAs(UnmanagedType.U4)]
            internal uint uiP1;
            [MarshalAs(UnmanagedType.U4)]
            internal uint uiP2;
            [MarshalAs(UnmanagedType.U4)]
            internal uint uiLd;
        }
        #endregion		// Private Variables

        #region Constructor/Destructor
        /// <summary>
        /// Create printer instance by printer name.
        /// </summary>
        /// <param name="printerName">Name of printer as shown in printers folder</param>
        public PrinterInfo(string printerName)
            : base(printerName)
        {
            this.m_pDriverInterface=null;
            this.m_bDeleteCache=true;// default delete for temporary printdocument
        }
        #endregion

        #region Methods
        /// <summary>
        /// Create the Printer driver object to send/receive commands.
        /// </summary>
        private void CreateDriverInterface()
        {
            if (this.m_pDriverInterface==null)
            {
                this.m_pDriverInterface=new CPrinterDriverInterface(this.m_printerName);
            }
        }

        /// <summary>
        /// Method to Auto Select Ribbon for all the printer models
        /// </summary>
        public void AutoRibbonSelect()
        {
            this.CreateDriverInterface();
            this.m_pDriverInterface.AutoRibbonSelect();
        }

        /// <summary>
        /// Method to read the current activity from the printer.
        /// </summary>
        /// <returns>Printer activity enumerated value</returns>
        public CurrentActivity CurrentActivity()
        {
            String strData = PrinterHelper.GetPrinterData(base.m_printerName, "CurrentActivity", true, true);
            CurrentActivity eActivity;
            if(strData != null && strData.Length > 0)
            {
                try
                {
                    int iStatus = Convert.ToInt32(strData);
                    eActivity = (CurrentActivity)iStatus;
                }
                catch (System.FormatException)
                {
                    eActivity = Garderio.PrinterSDK.CurrentActivity.CurrentActivityUnknown;
                }

            }
            else
            {
                eActivity = Garderio.PrinterSDK.CurrentActivity.CurrentActivityUnknown;
            }

            return eActivity;
        }

        /// <summary>
        /// Method to write the devicemode to xml file
        /// </summary>
        /// <param name="strFileName">XML file name to which this devmode is converted</param>
        /// <param name="hDevmode">OUT parameter hDevmode</param>
        public void DevmodeToXML(String strFileName, IntPtr hDevmode)
        {
            this.CreateDriverInterface();
            this.m_pDriverInterface.DevmodeToXML(strFileName, hDevmode);
        }

        /// <summary>
        /// Method to write the devicemode to xml string
        /// </summary>
        /// <param name="strXML">XML out string to which this devmode is converted</param>
        /// <param name="hDevmode">OUT parameter hDevmode</param>
        public bool DevmodeToXMLEx(ref String strXML, IntPtr hDevmode)
        {
            bool bReturn;
            this.CreateDriverInterface();
            bReturn = this.m_pDriverInterface.DevmodeToXMLEx(ref strXML, hDevmode);
            return bReturn;
        }

        /// <summary>
        /// Enable printer kiosk mode where printer does not accept printer commands from the driver.
        /// Default mode is printer does accept any printer commands
        /// </summary>
        /// <param name="bEnable"></param>
        public void EnableKioskMode(bool bEnable)
        {
            if(bEnable)
            {
                this.SendAPDU(4, 7, 15, 1, 0, null);
            }
            else
            {
                this.SendAPDU(4, 7, 15, 0, 0, null);
            }
        }
        /// <summary>
        /// Method to get the "Part Number" property from the printer laminate object
        /// </summary>
        /// <param name="module">laminate module number -- 0 or 1 </param>
        /// <returns></returns>
        public String LaminatePartNumber(int module)
        {
            String registryKey;
            String strData;
            if (module == 0) registryKey = "LaminateInfo_0";
            else registryKey = "LaminateInfo_1";

            strData = PrinterHelper.GetPrinterData(this.m_printerName, registryKey, true, true);

            if(strData != null && strData.Length != 0)
            {
                int idx = strData.IndexOf("PartNumber");
                strData = strData.Substring(idx + "PartNumber".Length + 1);
                idx = strData.IndexOf(';');
                strData = strData.Substring(0, idx);
            }

            return strData;
        }
        /// <summary>
        /// Method to get the "OEM Part Number" property from the printer laminate object
        /// </summary>
        /// <param name="module">laminate module number -- 0 or 1 </param>
        public String LaminateOEMPartNumber(int module)
        {
            String registryKey;
            String strData;
            if (module == 0) registryKey = "LaminateInfo_0";
            else registryKey = "LaminateInfo_1";

            strData = PrinterHelper.GetPrinterData(this.m_printerName, registryKey, true, true);

            if (strData != null && strData.Length != 0)
            {
                int idx = strData.IndexOf("OEMPartNumber");
                strData = strData.Substring(idx + "OEMPartNumber".Length + 1);
                idx = strData.IndexOf(';');
                strData = strData.Substring(0, idx);
            }

            return strData;
        }
        /// <summary>
        /// Method to get the "Percent Remaining" property from the printer laminate object
        /// </summary>
        /// <param name="module">Laminate Module Number -- 0 or 1 </param>
        public int LaminatePercentRemaining(int module)
        {
            String registryKey;
            String strData;
            int retVal;
            if (module == 0) registryKey = "LaminateInfo_0";
            else registryKey = "LaminateInfo_1";

            strData = PrinterHelper.GetPrinterData(this.m_printerName, registryKey, true, true);
            if (strData == null || strData.Length==0) return 0;

            int idx = strData.IndexOf("PercentRemaining");
            strData = strData.Substring(idx + "PercentRemaining".Length+1);
            idx = strData.IndexOf(';');
            strData = strData.Substring(0, idx);

            try
            {
                retVal = Convert.ToInt32(strData);
            }
            catch (System.FormatException)
            {
                retVal = 0;
            }
            return retVal;
        }
        /// <summary>
        /// Method to get the status of monitoring for a given portion of the printer status.
        /// </summary>
        /// <param name="eMonStatus">Printer monitoring item</param>
        /// <returns>Wether the given printer item should be monitored or not</returns>
        public bool GetMonitorStatus(StatusMonitorItems eMonStatus)
        {
            String strData;
            String strItem;
            bool bReturn=true;
            int idx;

            #region switch
            switch (eMonStatus)
            {
                case StatusMonitorItems.LowRibbon:
                    strItem = "LowRibbon";
                    break;
                case StatusMonitorItems.LowFilm:
                    strItem = "LowFilm";
                    break;
                case StatusMonitorItems.LowLaminate:
                case StatusMonitorItems.LowLaminate1:
                    strItem = "LowLaminate";
                    break;
                case StatusMonitorItems.CleanPrinter:
                    strItem = "CleanPrinter";
                    break;
                case StatusMonitorItems.PrinterError:
                    strItem = "PrinterError";
                    break;
                case StatusMonitorItems.PasswordPrompt:
                    strItem = "PasswordPrompt";
                    break;
                default:
                    strItem = null;
                    bReturn = false;
                    break;
            }
            #endregion

            if (strItem == null)
            {
                bReturn = false;
            }
            else
            {

                strData = PrinterHelper.GetPrinterData(this.m_printerName, "Monitoring", false, false);
                if (strData == null)
                {
                    bReturn = false;
                }
                else
                {
                    // if item is not in the string, return false
                    if (strData.Contains(strItem) == false)
                    {
                        bReturn = false;
                    }
                    else
                    {
                        // found so return whether the item is on or off
                        idx = strData.IndexOf(strItem);
                        strData = strData.Substring(idx + strItem.Length + 1); // get value
                        idx = strData.IndexOf(';');
                        strData = strData.Substring(0, idx);
                        if (strData.Contains("0")) bReturn = false;
                    }
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Method to set the monitoring of a given portion of the printer status.
        /// Printer Driver will call printer monitor methods for this status item.
        /// </summary>
        /// <param name="bMonitor">On(True) or Off(False)</param>
        /// <param name="eMonStatus">Printer monitoring item</param>
        /// <returns></returns>
        public bool SetMonitorStatus(bool bMonitor, StatusMonitorItems eMonStatus)
        {
            String strData;
            String strItem;
            String strNewData = null;
            byte[] newData;
            bool bReturn = true;

            #region switch
            switch (eMonStatus)
            {
                case StatusMonitorItems.LowRibbon:
                    strItem = "LowRibbon";
                    break;
                case StatusMonitorItems.LowFilm:
                    strItem = "LowFilm";
                    break;
                case StatusMonitorItems.LowLaminate:
                case StatusMonitorItems.LowLaminate1:
                    strItem = "LowLaminate";
                    break;
                case StatusMonitorItems.CleanPrinter:
                    strItem = "CleanPrinter";
                    break;
                case StatusMonitorItems.PrinterError:
                    strItem = "PrinterError";
                    break;
                case StatusMonitorItems.PasswordPrompt:
                    strItem = "PasswordPrompt";
                    break;
                default:
                    strItem = null;
                    bReturn = false;
                    break;
            }
            #endregion


            if (strItem == null)
            {
                bReturn = false;
            }
            else
            {

                strData = PrinterHelper.GetPrinterData(this.m_printerName, "Monitoring", false, false);
                if (strData == null)
                {
                    strNewData = strItem;
                    if(bMonitor) strNewData += "=1;";
                    else strNewData += "=0;";
                }
                else
                {
                    strNewData = strData;

                    // if item is not in the string, add it
                    if (strNewData.Contains(strItem) == false)
                    {
                        strNewData += strItem;
                        if (bMonitor) strNewData += "=1;";
                        else strNewData += "=0;";
                    }
                    else 
                    {
                        // set the item with the passed on/off bit
                        if (bMonitor) strNewData = strNewData.Replace(strItem + "=0", strItem + "=1");
                        else strNewData = strNewData.Replace(strItem + "=1", strItem + "=0");
                    }
                }

                if (bReturn)
                {
                    newData = StringManipulation.StringToByteArray(strNewData);
                    bool bSetResult = PrinterHelper.SetPrinterData(this.m_printerName, "Monitoring", newData);

                    if (bSetResult)
                    {
                        bReturn = false;		// fail
                    }
                }
            }

            return bReturn;
        }

        /// <summary>
        /// General passthrough command to be sent to the printer.
        /// </summary>
        /// <param name="sendBuffer">Array of bytes containing printer command.</param>
        /// <returns>If request was handled, returns the response from the printer, otherwise returns null</returns>
        public byte[] Passthrough(byte[] sendBuffer)
        {
            byte[] retBuffer=null;
            this.CreateDriverInterface();
            retBuffer = this.m_pDriverInterface.PassthroughAPDU(sendBuffer, false);
            return retBuffer;
        }

        /// <summary>
        /// Method to check the printer error for your print job
        /// </summary>
        /// <returns>returns a enumerated number printer error code.</returns>
        public PrinterError PrinterError()
        {
            //check for the print Status of spooled job, we need to have the status data
            //user enters and identify the job that you are interested in
            String registryKey = "PrinterError";
            String strData = PrinterHelper.GetPrinterData(this.m_printerName, registryKey, true, true);
            PrinterError eStatus;

            if(strData != null && strData.Length > 0)
            {
                try
                {
                    int iStatus = Convert.ToInt32(strData);
                    eStatus = (PrinterError)iStatus;
                }
                catch (System.FormatException)
                {
                    eStatus = Garderio.PrinterSDK.PrinterError.PrinterErrorUnknown;
                }

            }
            else
            {
                eStatus = Garderio.PrinterSDK.PrinterError.PrinterErrorUnknown;
            }

            return eStatus;
        }

        /// <summary>
        /// Method to check the printer error for your print job
        /// </summary>
        public PrinterError PrinterErrorEx()
        {
            //check for the print Status of spooled job, we need to have the status data
            //user enters and identify the job that you are interested in
            String registryKey = "PrinterError";
            String strData = PrinterHelper.GetPrinterData(this.m_printerName, registryKey, true, true);
			PrinterError eStatus;

            if(strData != null && strData.Length > 0)
            {
                try
                {
                    int iStatus = Convert.ToInt32(strData);
                    eStatus = (PrinterError)iStatus;
                }
                catch (System.FormatException)
                {
                    eStatus = Garderio.PrinterSDK.PrinterError.PrinterErrorUnknown;
                }

            }
            else
            {
                eStatus = Garderio.PrinterSDK.PrinterError.PrinterErrorUnknown;
            }

            return eStatus;
        }
        /// <summary>
        /// General command specifically for passthrough APDU command.
        /// This command format is described in privately available document "ZXP_APDU_API.doc"
        /// </summary>
        /// <param name="iClass">CLA field</param>
        /// <param name="iInstruction">INT field</param>
        /// <param name="iArg1">P1 field</param>
        /// <param name="iArg2">P2 field</param>
        /// <param name="iLength">Ld field</param>
        /// <param name="bData">Byte stream to be sent, can be null if iLd is 0</param>
        /// <returns>byte array returned from passthrough command</returns>
        public byte[] SendAPDU(int iClass, int iInstruction, int iArg1, int iArg2, int iLength, byte[] bData)
        {

            SUtilCmdHdr utilty_cmd_hdr;
            byte[] retBuffer=null;


            //Header is 5 * 4 bytes long
            utilty_cmd_hdr = new SUtilCmdHdr();
            int iSizeofHeader = Marshal.SizeOf(utilty_cmd_hdr);

            //actual cmd will include header size, passthrough command and actual command
            byte[] iapdu_command = new byte[iSizeofHeader + iLength + 4];

            utilty_cmd_hdr.uiCla = (uint)iClass;
            utilty_cmd_hdr.uiIns = (uint)iInstruction;
            utilty_cmd_hdr.uiP1 = (uint)iArg1;
            utilty_cmd_hdr.uiP2 = (uint)iArg2;
            utilty_cmd_hdr.uiLd = (uint)iLength;


            // Marshal the Struct into a byte array

            IntPtr buf = Marshal.AllocHGlobal(iSizeofHeader);
            Marshal.StructureToPtr(utilty_cmd_hdr, buf, true);
            Marshal.Copy(buf, iapdu_command, 0, iSizeofHeader);
            Marshal.FreeHGlobal(buf);
            if (iLength != 0)
            {
                bData.CopyTo(iapdu_command, iSizeofHeader + 4);//adding 4 more bytes as SUtilCmdHdr is 5 DWORDS
                // instead of 4
            }


            this.CreateDriverInterface();
            retBuffer = this.m_pDriverInterface.PassthroughAPDU(iapdu_command, true);
            return retBuffer;

        }
        /// <summary>
        /// Request printer to show a message on the printer LCD. Will be overwritten with further
        /// print requests by device driver.
        /// This can only be used if the printer is enabled for the feature.
        /// </summary>
        /// <param name="strLCDText">String of text of which only 20 characters are displayed</param>
        public void SetLCDMessage(String strLCDText)
        {
            SUtilCmdHdr utilty_cmd_hdr;


            byte[] bData = StringManipulation.StringToByteArray(strLCDText);

            //Header is 5 * 4 bytes long
            utilty_cmd_hdr = new SUtilCmdHdr();
            int iSizeofHeader = Marshal.SizeOf(utilty_cmd_hdr);

            //actual cmd will include header size, passthrough command and actual command
            byte[] iapdu_command = new byte[iSizeofHeader + strLCDText.Length];

            utilty_cmd_hdr.uiCla = 0x09;//class
            utilty_cmd_hdr.uiIns = 0x03;//LCD instruction
            utilty_cmd_hdr.uiP1 = 0;//P1
            utilty_cmd_hdr.uiP2 = 1;//P2
            utilty_cmd_hdr.uiLd = (uint)strLCDText.Length;//length


            // Marshal the Struct into a byte array


            IntPtr buf = Marshal.AllocHGlobal(iSizeofHeader + strLCDText.Length);
            Marshal.StructureToPtr(utilty_cmd_hdr, buf, true);
            if (strLCDText.Length > 0)
            {
                bData.CopyTo(iapdu_command, iSizeofHeader);
            }
            Marshal.Copy(buf, iapdu_command, 0, iSizeofHeader);
            Marshal.FreeHGlobal(buf);

            this.CreateDriverInterface();
            this.m_pDriverInterface.PassthroughAPDU(iapdu_command,true);


        }

        /// <summary>
        /// Simulate the button being pressed on the printer that is in a printer-uncontrolled state.
        /// </summary>
        /// <param name="button">User button pressed (enum)</param>
        public void SimulateButtonPress(SimulateButtonPress button)
        {
            string strKey = "SimulateButtonPress";
            strKey = strKey + "/" + ((int)button).ToString();
            PrinterHelper.GetPrinterData(this.m_printerName, strKey, true, true);
        }

        /// <summary>
        /// Gets the status of the printer station
        /// </summary>
        /// <param name="station">printer status station</param>
        /// <returns>status of the printer station</returns>
        public StationStatus StationStatus(Station station)
        {
            string strKey = "StationStatus";
            strKey = strKey + "/" + ((int)station).ToString();
            string strValue = PrinterHelper.GetPrinterData(this.m_printerName, strKey, true, true);

            if(strValue == null || strValue.Length == 0)
            {
                return Garderio.PrinterSDK.StationStatus.StationNotSupported;
            }
            else
            {
                try
                {
                    int iStatus = Convert.ToInt32(strValue);
                    return (StationStatus)iStatus;
                }
                catch (System.FormatException)
                {
                    return Garderio.PrinterSDK.StationStatus.StationNotSupported;
                }
            }
        }
        /// <summary>
        /// Method to write the xml file to set the devicemode
        /// </summary>
        /// <param name="strFileName">XML file name from which to set this devmode</param>
        /// <param name="hDevmode">OUT parameter hDevmode</param>
        public bool XMLToDevmode(String strFileName, IntPtr hDevmode)
        {
            bool bReturn;
            this.CreateDriverInterface();
            bReturn = this.m_pDriverInterface.XMLToDevmode(strFileName, hDevmode);

            return bReturn;
        }

        /// <summary>
        /// Method to write the xml file to set the devicemode
        /// </summary>
        /// <param name="strXML">XML string from which to set this devmode</param>
        /// <param name="hDevmode">OUT parameter hDevmode</param>
        public bool XMLToDevmodeEx(String strXML, IntPtr hDevmode)
        {
            bool bReturn;
            this.CreateDriverInterface();
            bReturn = this.m_pDriverInterface.XMLToDevmodeEx(strXML, hDevmode);

            return bReturn;
        }

        #endregion		// Methods

        #region Properties accessor

        /// <summary>
        /// Property read the current card count
        /// </summary>
        public Int32 CardCount
        {
            get
            {   
                String strData = PrinterHelper.GetPrinterData(this.m_printerName, "CardCount", true, true);
                Int32 value;
                if(strData == null || strData.Length == 0) value=0;
                else
                {
                    try
                    {
                        value = Convert.ToInt32(strData);
                    }
                    catch (System.FormatException)
                    {
                        value=0;
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Current eeprom setting
        /// </summary>
        public String CurrentEEPROMSettings
        {
            get
            {
                String strData = PrinterHelper.GetPrinterData(base.m_printerName, "CurrentSettings", true, true);
                return strData;
            }
            set
            {
                byte[] data = Encoding.ASCII.GetBytes(value);
                PrinterHelper.SetPrinterData(base.m_printerName, "CurrentSettings", data);
                string strKey = "InitializeSettings" + @"/" + base.m_printerName;
                PrinterHelper.GetPrinterData(base.m_printerName, strKey, true, true);		// force initialize
            }
        }

        /// <summary>
        /// Default eeprom setting
        /// </summary>
        public String DefaultEEPROMSettings
        {
            get
            {
                String strData = PrinterHelper.GetPrinterData(base.m_printerName, "DefaultSettings", true, true);
                return strData;
            }
        }

        /// <summary>
        /// get the film "OEMPartNumber" property
        /// </summary>
        public String FilmOEMPartNumber
        {
            get
            {   
                String strData = PrinterHelper.GetPrinterData(this.m_printerName, "FilmInfo", true, true);

                if(strData!= null && strData.Length != 0)
                {
                    int idx = strData.IndexOf("OEMPartNumber");
                    strData = strData.Substring(idx + "OEMPartNumber".Length + 1);
                    idx = strData.IndexOf(';');
                    strData = strData.Substring(0, idx);
                }
                return strData;
            }
        }

        /// <summary>
        /// get the film "PartNumber" property
        /// </summary>
        public String FilmPartNumber
        {
            get
            {   
                String strData = PrinterHelper.GetPrinterData(this.m_printerName, "FilmInfo", true, true);

                if(strData != null && strData.Length != 0)
                {
                    int idx = strData.IndexOf("PartNumber");
                    strData = strData.Substring(idx + "PartNumber".Length + 1);
                    idx = strData.IndexOf(';');
                    strData = strData.Substring(0, idx);
                }
                return strData;
            }
        }

        /// <summary>
        /// Property read the percent remaining
        /// </summary>
        public int FilmPercentRemaining
        {
            get
            {   
                String strData = PrinterHelper.GetPrinterData(this.m_printerName, "FilmInfo", true, true);
                Int32 value;
                if(strData == null || strData.Length == 0)
                    value=0;
                else
                {
                    int idx = strData.IndexOf("PercentRemaining");
                    strData = strData.Substring(idx + "PercentRemaining".Length+1);
                    idx = strData.IndexOf(';');
                    strData = strData.Substring(0, idx);
                    try
                    {
                        value = Convert.ToInt32(strData);
                    }
                    catch (System.FormatException)
                    {
                        value=0;
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// current printer firmware
        /// </summary>
        public String FirmwareVersion
        {
            get
            {   
                String firmwareVer = PrinterHelper.GetPrinterData(m_printerName, "VersionInfo", true, true);
                if (firmwareVer!=null)
                {
                    if (firmwareVer.Contains("Firmware"))
                    {
                        int idx = firmwareVer.IndexOf("Firmware");
                        firmwareVer = firmwareVer.Substring(idx + "Firmware".Length+1);
                        if (firmwareVer.Contains(";"))
                        {
                            idx = firmwareVer.IndexOf(";");
                            firmwareVer = firmwareVer.Substring(0, idx);
                        }
                    }
                    else
                    {
                        firmwareVer = "(Unknown)";
                    }
                }
                return firmwareVer;
            }
        }

        /// <summary>
        /// printer flipper table capability
        /// </summary>
        public bool HasFlipper
        {
            get
            {   
                return this.GetDeviceCapabilities(DEVICE_CAPS.eFlipperTable, true);
            }
        }
        /// <summary>
        /// printer laminator capability
        /// </summary>
        public bool HasLamination
        {
            get
            {
                bool bCapability = this.GetDeviceCapabilities(DEVICE_CAPS.eLaminator, true);
                if (bCapability == false)
                {
                    // check for dual
                    bCapability = this.GetDeviceCapabilities(DEVICE_CAPS.eLaminator_dual, false);
                }
                return bCapability;
            }
        }
        /// <summary>
        /// printer magnetic encoder capability
        /// </summary>
        public bool HasMagneticEncoding
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eMagneticEncoder, true);
            }
        }

        /// <summary>
        /// printer dual input hopper
        /// </summary>
        public bool HasDualInputHopper
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eDualInputHopper, true);
            }
        }
        /// <summary>
        /// printer input output hopper
        /// </summary>
        public bool HasInputOutputHopper
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eInputOutputHopper, true);
            }
        }
        /// <summary>
        /// printer docking station capability
        /// </summary>
        public bool HasDockingStation
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eDockingStation, true);
            }
        }
        /// <summary>
        /// printer smart chip encoder capability
        /// </summary>
        public bool HasSmartCardEncoder
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eSmartCardEncoder, true);
            }
        }

        /// <summary>
        /// printer mifare encoder capability
        /// </summary>
        public bool HasMifareEncoder
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eMifareEncoder, true);
            }
        }
        /// <summary>
        /// printer prox encoder capability
        /// </summary>
        public bool HasProxEncoder
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eProxEncoder, true);
            }
        }
        /// <summary>
        /// Printer iCLass encoder capability
        /// </summary>
        public bool HasIClassEncoder
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eIClassEncoder, true);
            }
        }

        /// <summary>
        /// printer Laser Engraver capability
        /// </summary>
        public bool HasLaserEngraver
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eLaserEngraver, true);
            }
        }
        /// <summary>
        /// printer Laser Encoder capability
        /// </summary>
        public bool HasLaserEncoder
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eLaserEncoder, true);
            }
        }

        /// <summary>
        /// printer Barcode reader capability
        /// </summary>
        public bool HasBarcodeReader
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eBarcodeReader, true);
            }
        }

        /// <summary>
        /// printer dual output hopper
        /// </summary>
        public bool HasDualOutputHopper
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.eDualOutputHopper, true);
            }
        }

		/// <summary>
        /// printer 600dpi printhead
        /// </summary>
        public bool Has600DPIPrintHead
        {
            get
            {
                return this.GetDeviceCapabilities(DEVICE_CAPS.e600DPIHead, true);
            }
        }

        /// <summary>
        /// IP Address
        /// </summary>
        public String IpAddress
        {
            get
            {
                return PrinterHelper.GetIPAddress(this.m_printerName);
            }
        }

        /// <summary>
        /// printer LCD info
        /// </summary>
        public String LCDInfo
        {
            get
            {
                String strData = PrinterHelper.GetPrinterData(this.m_printerName, "LCDInfo", true, true);
                return strData;
            }
        }

        /// <summary>
        /// get the ribbon "OEMPartNumber" property
        /// </summary>
        public String RibbonOEMPartNumber
        {
            get
            {   
                String strData = PrinterHelper.GetPrinterData(this.m_printerName, "RibbonInfo", true, true);
                if(strData == null || strData.Length == 0)
                {
                    strData = "(Unknown)";
                }
                else
                {
                    int idx = strData.IndexOf("OEMPartNumber");
                    strData = strData.Substring(idx + "OEMPartNumber".Length + 1);
                    idx = strData.IndexOf(';');
                    strData = strData.Substring(0, idx);
                }
                return strData;
            }
        }

        /// <summary>
        /// get the ribbon "PartNumber" property
        /// </summary>
        public String RibbonPartNumber
        {
            get
            {   
                String strData = PrinterHelper.GetPrinterData(this.m_printerName, "RibbonInfo", true, true);
                if(strData == null || strData.Length == 0)
                {
                    strData = "(Unknown)";
                }
                else
                {
                    int idx = strData.IndexOf("PartNumber");
                    strData = strData.Substring(idx + "PartNumber".Length + 1);
                    idx = strData.IndexOf(';');
                    strData = strData.Substring(0, idx);
                }
                return strData;
            }
        }

        /// <summary>
        /// Property read the percent remaining
        /// </summary>
        public int RibbonPercentRemaining
        {
            get
            {   
                String strData = PrinterHelper.GetPrinterData(this.m_printerName, "RibbonInfo", true, true);
                Int32 value;
                if(strData == null || strData.Length == 0)
                    value=0;
                else
                {
                    int idx = strData.IndexOf("PercentRemaining");
                    strData = strData.Substring(idx + "PercentRemaining".Length+1);
                    idx = strData.IndexOf(';');
                    strData = strData.Substring(0, idx);
                    try
                    {
                        value = Convert.ToInt32(strData);
                    }
                    catch (System.FormatException)
                    {
                        value=0;
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// driver version
        /// </summary>
        public String SDKVersion
        {
            get
            {
                Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                return string.Format("SDK.NET: {0}", ver.ToString());
            }
        }

        /// <summary>
        /// printer Sensor status
        /// </summary>
        public String SensorStatus
        {
            get
            {
                String strData = PrinterHelper.GetPrinterData(this.m_printerName, "SensorStatus", true, true);
                return strData;
            }
        }

        /// <summary>
        /// printer serial number
        /// </summary>
        public String SerialNumber
        {
            get
            {
                string strSN = null;
                byte[] data;
                uint uiCount = 0;
                data = PrinterHelper.GetPrinterDataByteArray(this.m_printerName, "SerialNumber", true, true, ref uiCount);
                if(data != null)
                {
                    strSN = Encoding.ASCII.GetString(data).Trim('\0');
                }
                if(strSN == null || strSN.Length == 0)
                {
                    strSN = "(Unknown)";
                }
                return strSN;
            }
        }
        #endregion

        #region Internal/Private methods

        private bool GetDeviceCapabilities(DEVICE_CAPS eDevCap, bool bRealTime)
        {
            return this.GetCapabilities(eDevCap,"ConfigInfo",bRealTime);
        }

        private bool GetCapabilities(DEVICE_CAPS eDevCap, String pRegKey,bool bRealTime)
        {
            String strData;
            String subStr;
            bool bReturn = false;
            int idx;

            #region switch
            switch (eDevCap)
            {
                case DEVICE_CAPS.eMagneticEncoder:
                    subStr = "MagModule";
                    break;

                case DEVICE_CAPS.eFlipperTable:
                    subStr = "FlipperModule";
                    break;

                case DEVICE_CAPS.eLaminator:
                case DEVICE_CAPS.eLaminator_dual:
                    subStr = "LamModule";
                    break;
                case DEVICE_CAPS.eDualInputHopper:
                    subStr = "DualHopper";
                    break;
                case DEVICE_CAPS.eInputOutputHopper:
                    subStr = "IOHopper";
                    break;
                case DEVICE_CAPS.eDockingStation:
                    subStr = "DockingStation";
                    break;
                case DEVICE_CAPS.eSmartCardEncoder:
                    subStr = "SmartCard";
                    break;
                case DEVICE_CAPS.eMifareEncoder:
                    subStr = "MifareEncoder";
                    break;
                case DEVICE_CAPS.eProxEncoder:
                    subStr = "ProxEncoder";
                    break;
                case DEVICE_CAPS.eIClassEncoder:
                    subStr = "iClassEncoder";
                    break;
                case DEVICE_CAPS.eLaserEngraver:
                    subStr = "LaserEngraver";
                    break;
                case DEVICE_CAPS.eLaserEncoder:
                    subStr = "LaserEncoder";
                    break;
                case DEVICE_CAPS.eBarcodeReader:
                    subStr = "BarcodeReader";
                    break;
                case DEVICE_CAPS.eDualOutputHopper:
                    subStr = "DualOutputHopper";
                    break;
                case DEVICE_CAPS.e600DPIHead:
                    subStr = "600DPIHead";
                    break;
                default:
                    subStr = null;
                    bReturn = false;
                    break;
            }
            #endregion

            if (subStr == null)
            {
                bReturn = false;
            }
            else
            {

                strData = PrinterHelper.GetPrinterData(this.m_printerName, pRegKey, true, true); 

                if (strData == null || strData.Length == 0)
                {
                    bReturn = false;
                }
                else
                {
                    // if item is not in the string, return false
                    if (strData.Contains(subStr) == false)
                    {
                        bReturn = false;
                    }
                    else
                    {
                        // found so return whether the item is on or off
                        idx = strData.IndexOf(subStr);
                        strData = strData.Substring(idx + subStr.Length + 1, 1); // get value and assume just 1

                        if (eDevCap == DEVICE_CAPS.eLaminator_dual)
                        {
                            // this is only used to check for dual, so explicitly look for 2
                            if (strData.Contains("2")) bReturn = true;
                        }
                        else
                        {
                            if (strData.Contains("1")) bReturn = true;
                        }
                    }
                }
            }

            return bReturn;
        }

        #endregion
    }
}
