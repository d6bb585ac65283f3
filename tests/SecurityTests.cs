/*
 * Check Security against a TestPrinter: enabling OEM supplies, the eight-character security ID
 * that carries the serial number and the hour it was made, and the file paths stored on the
 * printer.
 */
using System;
using Xunit;

namespace Garderio.PrinterSDK.Tests
{
    public class SecurityTests
    {
        private readonly TestPrinter m_printer = new TestPrinter();

        [Fact]
        public void EnableOemSecurityAsksThePrinterAndReadsTheResult()
        {
            Security security = new Security(m_printer.Name);
            // OEMSecurityEnabled starts false; EnableOEMSecurity must send its request and report
            // true once SecurityInfo has OemSupplies=1.
            Assert.False(security.OEMSecurityEnabled);
            m_printer.Set("SecurityInfo", "Password=0;Validation=0;OemSupplies=1;");
            Assert.True(security.EnableOEMSecurity());
            Assert.Contains("GetPrinterData EnableOemSupplies", m_printer.Requests);
        }

        [Fact]
        public void EncodedSecurityIdDecodesToTheSerialNumberAndHour()
        {
            m_printer.Set("SerialNumber", "B1234567");
            Security security = new Security(m_printer.Name);
            // The times taken on both sides bracket the call, since the hour can roll over between
            // them; the decoded time is cut to the whole hour.
            DateTime before = DateTime.Now;
            string strId = security.EncodeSecurityID();
            DateTime after = DateTime.Now;
            string strSerial, strDealer;
            DateTime timeEncoded;
            security.DecodeSecurityID(strId, out strSerial, out timeEncoded, out strDealer);
            Assert.Equal(8, strId.Length);
            Assert.Equal("B1234567", strSerial);
            Assert.Contains(timeEncoded, new[] { before.Date.AddHours(before.Hour), after.Date.AddHours(after.Hour) });
        }

        [Fact]
        public void SecurityIdOfAnUnreadableSerialNumberFallsBackToZero()
        {
            // Without a readable serial number the ID is still eight characters and the decoded
            // serial ends in 0.
            m_printer.Delete("SerialNumber");
            Security security = new Security(m_printer.Name);
            string strId = security.EncodeSecurityID();
            string strSerial, strDealer;
            DateTime timeEncoded;
            security.DecodeSecurityID(strId, out strSerial, out timeEncoded, out strDealer);
            Assert.Equal(8, strId.Length);
            Assert.EndsWith("0", strSerial);
        }

        [Fact]
        public void SecurityIdDecodes()
        {
            string strSerial, strDealer;
            DateTime timeEncoded;
            // A fixed ID must decode to a known serial and hour, and the dealer comes back as N/A.
            new Security(m_printer.Name).DecodeSecurityID("HatEtM2H", out strSerial, out timeEncoded, out strDealer);
            Assert.Equal("B1234567", strSerial);
            Assert.Equal(new DateTime(2026, 3, 15, 13, 0, 0), timeEncoded);
            Assert.Equal("N/A", strDealer);
        }

        [Fact]
        public void SecurityFilesAreStoredAsUtf16()
        {
            Security security = new Security(m_printer.Name);
            // An unset path reads as (Unknown).
            Assert.Equal("(Unknown)", security.ConfigurationFile);
            security.ConfigurationFile = "C:\\Cards\\secure.cfg";
            security.ImageFile = "front.bmp";
            security.ImageFileBack = "back.bmp";
            security.InhibitImageFileFront = "inhibit-front.bmp";
            security.InhibitImageFileBack = "inhibit-back.bmp";
            Assert.Equal("C:\\Cards\\secure.cfg", security.ConfigurationFile);
            Assert.Equal("front.bmp", security.ImageFile);
            Assert.Equal("back.bmp", security.ImageFileBack);
            Assert.Equal("inhibit-front.bmp", security.InhibitImageFileFront);
            Assert.Equal("inhibit-back.bmp", security.InhibitImageFileBack);
            // The stored bytes begin f, 0, r, 0: the path is written as little-endian UTF-16.
            Assert.Equal(new byte[] { (byte)'f', 0, (byte)'r', 0 }, new ArraySegment<byte>(m_printer.GetBytes("SecureImageFile"), 0, 4));
        }
    }
}
