/*
 * Check that each PrinterManager maintenance call sends its own APDU through the passthrough and
 * returns true.
 */
using System;
using System.Linq;
using Xunit;

namespace Garderio.PrinterSDK.Tests
{
    public class PrinterManagerTests
    {
        private readonly TestPrinter m_printer = new TestPrinter();

        private static byte[] Apdu(int iClass, int iInstruction)
        {
            // Builds the 24 bytes each command is expected to send: class and instruction, then
            // P1, P2 and Ld at zero and four more zero bytes, every field a four-byte uint.
            return new[] { iClass, iInstruction, 0, 0, 0, 0 }.SelectMany(i => BitConverter.GetBytes((uint)i)).ToArray();
        }

        [Fact]
        public void ResetSendsItsApduAndWaitsForThePrinter()
        {
            using (PrinterManager manager = new PrinterManager(m_printer.Name))
            {
                Assert.True(manager.ResetPrinter());
            }
            Assert.Equal(Apdu(0x32, 0), m_printer.GetBytes("PassthroughIn"));
            // The last request is a read of CurrentActivity, so ResetPrinter waits on the
            // printer's state after sending the reset.
            Assert.EndsWith("GetPrinterData CurrentActivity\n", m_printer.Requests);
        }

        [Fact]
        public void CleaningSendsItsApdu()
        {
            using (PrinterManager manager = new PrinterManager(m_printer.Name))
            {
                Assert.True(manager.DoCleaning());
            }
            Assert.Equal(Apdu(0x14, 8), m_printer.GetBytes("PassthroughIn"));
        }

        [Fact]
        public void RibbonCalibrationSendsItsApdu()
        {
            using (PrinterManager manager = new PrinterManager(m_printer.Name))
            {
                Assert.True(manager.DoRibbonCal());
            }
            Assert.Equal(Apdu(0x11, 0), m_printer.GetBytes("PassthroughIn"));
        }
    }
}
