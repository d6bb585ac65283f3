/*
 * Check PrinterInfo against a TestPrinter whose named values are what the printer reports and
 * whose request log records each spooler call. Status, counters, supplies, identity and
 * capabilities are read from those values, with fallbacks when a value is missing or unreadable.
 * Passthrough, APDU, LCD and kiosk tests compare the exact bytes sent with ones built by Header.
 * The devmode tests convert between XML and a DEVMODE block allocated here.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace Garderio.PrinterSDK.Tests
{
    public class PrinterInfoTests
    {
        private readonly TestPrinter m_printer = new TestPrinter();

        /// <summary>
        /// A new PrinterInfo each time, so every check reads the printer after the preceding Set or
        /// Delete.
        /// </summary>
        private PrinterInfo Info()
        {
            return new PrinterInfo(m_printer.Name);
        }

        /// <summary>The 20-byte APDU header: CLA, INS, P1, P2 and Ld as little-endian DWORDs.</summary>
        private static byte[] Header(params int[] iFields)
        {
            // Each field becomes a four-byte uint in the machine's byte order, so the
            // little-endian layout holds on little-endian hosts; Header(1, 2, 3, 4, 2) gives 01 00
            // 00 00, then 02 00 00 00, and so on.
            return iFields.SelectMany(i => BitConverter.GetBytes((uint)i)).ToArray();
        }

        [Fact]
        public void CurrentActivityIsReadAndUnreadableIsUnknown()
        {
            // The value 2 is the printing state; text that is not a number and a missing value
            // both give Unknown.
            m_printer.Set("CurrentActivity", "2");
            Assert.Equal(CurrentActivity.CurrentActivityPrinting, Info().CurrentActivity());
            m_printer.Set("CurrentActivity", "busy");
            Assert.Equal(CurrentActivity.CurrentActivityUnknown, Info().CurrentActivity());
            m_printer.Delete("CurrentActivity");
            Assert.Equal(CurrentActivity.CurrentActivityUnknown, Info().CurrentActivity());
        }

        [Fact]
        public void PrinterErrorIsReadByBothForms()
        {
            // Both forms of the error read map 3 to the port error; a missing value gives Unknown.
            m_printer.Set("PrinterError", "3");
            Assert.Equal(PrinterError.PrinterErrorPortError, Info().PrinterError());
            Assert.Equal(PrinterError.PrinterErrorPortError, Info().PrinterErrorEx());
            m_printer.Delete("PrinterError");
            Assert.Equal(PrinterError.PrinterErrorUnknown, Info().PrinterError());
        }

        [Fact]
        public void CardCountIsRead()
        {
            // 1532 is the count the test printer starts with; a value that is not a number gives
            // 0.
            Assert.Equal(1532, Info().CardCount);
            m_printer.Set("CardCount", "many");
            Assert.Equal(0, Info().CardCount);
        }

        [Fact]
        public void SuppliesAreReadFromTheirLists()
        {
            // Each supply is a list of Key=Value; entries, and PartNumber, OEMPartNumber and
            // PercentRemaining are taken from it.
            PrinterInfo info = Info();
            Assert.Equal("GR-1100-YMCKO", info.RibbonPartNumber);
            Assert.Equal("OEM-1100", info.RibbonOEMPartNumber);
            Assert.Equal(82, info.RibbonPercentRemaining);
            Assert.Equal("GF-2100", info.FilmPartNumber);
            Assert.Equal("OEM-2100", info.FilmOEMPartNumber);
            Assert.Equal(64, info.FilmPercentRemaining);
            Assert.Equal("GL-3100", info.LaminatePartNumber(0));
            Assert.Equal("OEM-3100", info.LaminateOEMPartNumber(0));
            Assert.Equal(47, info.LaminatePercentRemaining(0));

            // LaminateInfo_1 is set after info was built and is still read, so laminate index 1
            // reads the value LaminateInfo_1 at the call rather than a copy made earlier.
            m_printer.Set("LaminateInfo_1", "PartNumber=GL-3200;OEMPartNumber=OEM-3200;PercentRemaining=9;");
            Assert.Equal("GL-3200", info.LaminatePartNumber(1));
            Assert.Equal(9, info.LaminatePercentRemaining(1));
        }

        [Fact]
        public void MissingSuppliesGiveTheFallbacks()
        {
            m_printer.Delete("RibbonInfo");
            m_printer.Delete("FilmInfo");
            PrinterInfo info = Info();
            // The fallbacks differ: a missing ribbon part number reads as (Unknown) but a missing
            // film or laminate part number as null; every missing percentage gives 0.
            Assert.Equal("(Unknown)", info.RibbonPartNumber);
            Assert.Equal(0, info.RibbonPercentRemaining);
            Assert.Null(info.FilmPartNumber);
            Assert.Equal(0, info.FilmPercentRemaining);
            Assert.Null(info.LaminatePartNumber(1));
            Assert.Equal(0, info.LaminatePercentRemaining(1));
        }

        [Fact]
        public void IdentityIsRead()
        {
            PrinterInfo info = Info();
            Assert.Equal("V2.4.1", info.FirmwareVersion);
            Assert.Equal("C1412345", info.SerialNumber);
            Assert.StartsWith("SDK.NET: ", info.SDKVersion);
            Assert.Equal("127.0.0.1", info.IpAddress);
            Assert.Equal("READY", info.LCDInfo);
            Assert.Equal("CardIn=0;CardOut=0;Flipper=0;Cover=0;", info.SensorStatus);
        }

        [Fact]
        public void IdentityEdgeCases()
        {
            // A version list without a firmware entry gives (Unknown), the Port value is what
            // IpAddress reads, and NUL characters after the serial number are dropped.
            m_printer.Set("VersionInfo", "Boot=1.0;");
            m_printer.Set("Port", "127.0.0.2");
            m_printer.Set("SerialNumber", "C1412345\0\0");
            PrinterInfo info = Info();
            Assert.Equal("(Unknown)", info.FirmwareVersion);
            Assert.Equal("127.0.0.2", info.IpAddress);
            Assert.Equal("C1412345", info.SerialNumber);
        }

        [Fact]
        public void CapabilitiesFollowConfigInfo()
        {
            PrinterInfo info = Info();
            // With the starting ConfigInfo the magnetic encoder, flipper, lamination and smart
            // card encoder are present and every other option absent.
            Assert.True(info.HasMagneticEncoding);
            Assert.True(info.HasFlipper);
            Assert.True(info.HasLamination);
            Assert.True(info.HasSmartCardEncoder);
            Assert.False(info.HasDualInputHopper);
            Assert.False(info.HasInputOutputHopper);
            Assert.False(info.HasDockingStation);
            Assert.False(info.HasMifareEncoder);
            Assert.False(info.HasProxEncoder);
            Assert.False(info.HasIClassEncoder);
            Assert.False(info.HasLaserEngraver);
            Assert.False(info.HasLaserEncoder);
            Assert.False(info.HasBarcodeReader);
            Assert.False(info.HasDualOutputHopper);
            Assert.False(info.Has600DPIPrintHead);

            // Replacing ConfigInfo takes effect on the same instance; LamModule=2 still counts as
            // lamination while LamModule=0 does not, and options left out of the list read false.
            m_printer.Set("ConfigInfo", "LamModule=2;DualOutputHopper=1;600DPIHead=1;");
            Assert.True(info.HasLamination);
            Assert.True(info.HasDualOutputHopper);
            Assert.True(info.Has600DPIPrintHead);
            Assert.False(info.HasDualInputHopper);
            m_printer.Set("ConfigInfo", "LamModule=0;");
            Assert.False(info.HasLamination);
        }

        [Fact]
        public void EepromSettingsAreWrittenAndInitialized()
        {
            PrinterInfo info = Info();
            // Setting CurrentEEPROMSettings writes the CurrentSettings value and asks the printer
            // to initialize its settings, a request logged with the printer's name.
            Assert.Equal("Contrast=0;Intensity=0;HeadResistance=1160;", info.DefaultEEPROMSettings);
            info.CurrentEEPROMSettings = "Contrast=5;";
            Assert.Equal("Contrast=5;", m_printer.Get("CurrentSettings"));
            Assert.Equal("Contrast=5;", info.CurrentEEPROMSettings);
            Assert.Contains("GetPrinterData InitializeSettings/" + m_printer.Name, m_printer.Requests);
        }

        [Fact]
        public void MonitorStatusIsToggled()
        {
            PrinterInfo info = Info();
            // Low ribbon starts on and the password prompt off; each SetMonitorStatus changes its
            // own item, and LowLaminate1 stays on.
            Assert.True(info.GetMonitorStatus(StatusMonitorItems.LowRibbon));
            Assert.False(info.GetMonitorStatus(StatusMonitorItems.PasswordPrompt));
            Assert.True(info.SetMonitorStatus(false, StatusMonitorItems.LowRibbon));
            Assert.True(info.SetMonitorStatus(true, StatusMonitorItems.PasswordPrompt));
            Assert.False(info.GetMonitorStatus(StatusMonitorItems.LowRibbon));
            Assert.True(info.GetMonitorStatus(StatusMonitorItems.PasswordPrompt));
            Assert.True(info.GetMonitorStatus(StatusMonitorItems.LowLaminate1));
        }

        [Fact]
        public void MonitorItemsAddedToNoMonitoringAreReadBack()
        {
            // With no Monitoring value every item reads false, and each set appends Item=1; or
            // Item=0; in call order, as the stored string shows.
            m_printer.Delete("Monitoring");
            PrinterInfo info = Info();
            Assert.False(info.GetMonitorStatus(StatusMonitorItems.LowRibbon));
            Assert.True(info.SetMonitorStatus(true, StatusMonitorItems.LowRibbon));
            Assert.True(info.SetMonitorStatus(false, StatusMonitorItems.LowFilm));
            Assert.Equal("LowRibbon=1;LowFilm=0;", m_printer.Get("Monitoring"));
            Assert.True(info.GetMonitorStatus(StatusMonitorItems.LowRibbon));
            Assert.False(info.GetMonitorStatus(StatusMonitorItems.LowFilm));
            Assert.False(info.GetMonitorStatus(StatusMonitorItems.CleanPrinter));
        }

        [Fact]
        public void StationStatusIsReadPerStation()
        {
            // Station 1 set to 7 shows up as ErrorRead for the reject station; the eject station
            // reads CardNotPresent and the barcode reader is not supported.
            m_printer.Set("StationStatus/1", "7");
            PrinterInfo info = Info();
            Assert.Equal(StationStatus.CardNotPresent, info.StationStatus(Station.Eject));
            Assert.Equal(StationStatus.ErrorRead, info.StationStatus(Station.Reject));
            Assert.Equal(StationStatus.StationNotSupported, info.StationStatus(Station.BarcodeReader));
        }

        [Fact]
        public void ButtonPressIsRequested()
        {
            // The right button goes out as a data request carrying 2.
            Info().SimulateButtonPress(SimulateButtonPress.Right);
            Assert.Contains("GetPrinterData SimulateButtonPress/2", m_printer.Requests);
        }

        [Fact]
        public void PassthroughSendsTheBytesAndReturnsTheReply()
        {
            // The test printer takes the sent bytes as PassthroughIn and answers with
            // PassthroughOut, reached through SendRecvBidiData under the passthrough schema.
            m_printer.Set("PassthroughOut", "OK");
            byte[] bReply = Info().Passthrough(new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, m_printer.GetBytes("PassthroughIn"));
            Assert.Equal("OK", Encoding.ASCII.GetString(bReply));
            Assert.Contains("SendRecvBidiData \\Printer.Garderio.Passthrough\n", m_printer.Requests);
        }

        [Fact]
        public void SendApduPutsTheDataAfterTheHeader()
        {
            m_printer.Set("PassthroughOut", "\u0001\u0000");
            byte[] bReply = Info().SendAPDU(1, 2, 3, 4, 2, new byte[] { 0xAA, 0xBB });
            // Expected bytes: the five header DWORDs, four zero bytes, then the two data bytes, 26
            // in all; the APDU goes under the passthrough schema with an APDU suffix.
            byte[] bExpected = Header(1, 2, 3, 4, 2).Concat(new byte[] { 0, 0, 0, 0, 0xAA, 0xBB }).ToArray();
            Assert.Equal(bExpected, m_printer.GetBytes("PassthroughIn"));
            Assert.Equal(new byte[] { 1, 0 }, bReply);
            Assert.Contains("SendRecvBidiData \\Printer.Garderio.Passthrough:APDU", m_printer.Requests);
        }

        [Fact]
        public void PassthroughWithoutReplyIsNull()
        {
            // With no data and Ld 0 the 24 bytes are the header and four zeros; with no reply set
            // the result is null, and a name the test printer does not know also gives null.
            Assert.Null(Info().SendAPDU(1, 2, 0, 0, 0, null));
            Assert.Equal(Header(1, 2, 0, 0, 0).Concat(new byte[4]).ToArray(), m_printer.GetBytes("PassthroughIn"));
            Assert.Null(new PrinterInfo(m_printer.Name + " missing").Passthrough(new byte[] { 1 }));
        }

        [Fact]
        public void LcdMessageFollowsItsHeader()
        {
            Info().SetLCDMessage("HELLO");
            // Here Ld is the text length, 5 for HELLO, and the ASCII text follows the header
            // directly, with no four zero bytes between as in SendAPDU.
            byte[] bExpected = Header(9, 3, 0, 1, 5).Concat(Encoding.ASCII.GetBytes("HELLO")).ToArray();
            Assert.Equal(bExpected, m_printer.GetBytes("PassthroughIn"));
        }

        [Fact]
        public void KioskModeIsSwitched()
        {
            Info().EnableKioskMode(true);
            // The kiosk switch is carried in P2: 1 turns it on, 0 turns it off.
            Assert.Equal(Header(4, 7, 15, 1, 0).Concat(new byte[4]).ToArray(), m_printer.GetBytes("PassthroughIn"));
            Info().EnableKioskMode(false);
            Assert.Equal(Header(4, 7, 15, 0, 0).Concat(new byte[4]).ToArray(), m_printer.GetBytes("PassthroughIn"));
        }

        [Fact]
        public void AutoRibbonSelectTakesTheInstalledRibbon()
        {
            // AutoRibbonSelect takes the Type entry of RibbonInfo, KdO here, writes it as the
            // Ribbon of the DEVICE element with auto-detect, both sides and split ribbon off, and
            // stores the XML through SetPrinter.
            m_printer.Set("RibbonInfo", "PartNumber=GR-1;OEMPartNumber=OEM-1;Type=KdO;PercentRemaining=5;");
            Info().AutoRibbonSelect();
            Assert.Contains("<DEVICE AutoDetect=\"FALSE\" BothSides=\"FALSE\" SplitRibbon=\"FALSE\" Ribbon=\"KdO\" />", m_printer.Get("Devmode.xml"));
            Assert.Contains("SetPrinter Devmode.xml", m_printer.Requests);
        }

        /// <summary>A DEVMODE block as the caller allocates it: the 220-byte header and private room.</summary>
        private static IntPtr AllocDevmode(short iDriverExtra)
        {
            // Zero-fills the block, then writes dmSize at offset 68 and dmDriverExtra at offset
            // 70, where DEVMODEW keeps them after its 32-character device name and two version
            // fields.
            IntPtr pDevmode = Marshal.AllocHGlobal(220 + iDriverExtra);
            Marshal.Copy(new byte[220 + iDriverExtra], 0, pDevmode, 220 + iDriverExtra);
            Marshal.WriteInt16(pDevmode, 68, 220);
            Marshal.WriteInt16(pDevmode, 70, iDriverExtra);
            return pDevmode;
        }

        [Fact]
        public void DevmodeAndXmlConvertBothWays()
        {
            string strXml = "<PRINTER><CARD Orientation=\"Landscape\" /></PRINTER>";
            string strOut = null;
            IntPtr pDevmode = AllocDevmode(512);
            PrinterInfo info = Info();
            // Converting into the block and back must give the same XML.
            Assert.True(info.XMLToDevmodeEx(strXml, pDevmode));
            Assert.True(info.DevmodeToXMLEx(ref strOut, pDevmode));
            Assert.Equal(strXml, strOut);

            // The file forms read XML from a path and write it to one; the temporary file is
            // deleted first, so DevmodeToXML has to create it.
            string strFile = Path.GetTempFileName();
            File.WriteAllText(strFile, "<PRINTER><DEVICE Ribbon=\"YMC\" /></PRINTER>");
            Assert.True(info.XMLToDevmode(strFile, pDevmode));
            File.Delete(strFile);
            info.DevmodeToXML(strFile, pDevmode);
            Assert.Equal("<PRINTER><DEVICE Ribbon=\"YMC\" /></PRINTER>", File.ReadAllText(strFile));
            File.Delete(strFile);
            Marshal.FreeHGlobal(pDevmode);
        }

        [Fact]
        public void DevmodeConversionFailures()
        {
            // Only 16 bytes of private room: XML that converts into 512 bytes is expected to fail
            // here, and a failed read from an unknown printer leaves the out string null.
            IntPtr pDevmode = AllocDevmode(16);
            string strOut = null;
            Assert.False(Info().XMLToDevmodeEx("<PRINTER><CARD /></PRINTER>", pDevmode));
            Assert.False(new PrinterInfo(m_printer.Name + " missing").DevmodeToXMLEx(ref strOut, pDevmode));
            Assert.Null(strOut);
            Marshal.FreeHGlobal(pDevmode);
        }

        [Fact]
        public void UnknownPrinterGivesTheFallbacks()
        {
            // An unknown printer gives the fallbacks: Unknown activity, 0 cards, an (Unknown)
            // serial but null firmware and IP, no capabilities, a refused monitor change and
            // unsupported stations.
            PrinterInfo info = new PrinterInfo(m_printer.Name + " missing");
            Assert.Equal(CurrentActivity.CurrentActivityUnknown, info.CurrentActivity());
            Assert.Equal(0, info.CardCount);
            Assert.Equal("(Unknown)", info.SerialNumber);
            Assert.Null(info.FirmwareVersion);
            Assert.Null(info.IpAddress);
            Assert.False(info.HasFlipper);
            Assert.False(info.SetMonitorStatus(true, StatusMonitorItems.LowRibbon));
            Assert.Equal(StationStatus.StationNotSupported, info.StationStatus(Station.Eject));
        }
    }
}
