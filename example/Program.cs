/*
 * Prints, through the SDK, what a card printer reports: its activity, error, ribbon, firmware,
 * serial number and a few capabilities, then encodes a security ID from its serial number and
 * decodes it again.
 */
using System;

namespace Garderio.PrinterSDK.Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The one argument is the printer name as the spooler knows it; a name with spaces
            // must be quoted to stay one argument, and any other count exits with 2.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Garderio.PrinterSDK.Example \"<printer name>\"");
                return 2;
            }
            string strPrinter = args[0];
            PrinterInfo info = new PrinterInfo(strPrinter);
            Console.WriteLine("Printer:           {0}", strPrinter);
            Console.WriteLine("Current activity:  {0}", info.CurrentActivity());
            Console.WriteLine("Printer error:     {0}", info.PrinterError());
            Console.WriteLine("Ribbon:            {0}, {1}% remaining", info.RibbonPartNumber, info.RibbonPercentRemaining);
            Console.WriteLine("Firmware:          {0}", info.FirmwareVersion);
            Console.WriteLine("Serial number:     {0}", info.SerialNumber);
            Console.WriteLine("Magnetic encoding: {0}", info.HasMagneticEncoding);
            Console.WriteLine("Flipper:           {0}", info.HasFlipper);
            Console.WriteLine("Lamination:        {0}", info.HasLamination);

            // Encodes a security ID from the printer's serial number and decodes it straight back,
            // so the serial printed here should match the one printed above.
            Security security = new Security(strPrinter);
            string strId = security.EncodeSecurityID();
            string strSerial, strDealer;
            DateTime timeEncoded;
            security.DecodeSecurityID(strId, out strSerial, out timeEncoded, out strDealer);
            // Only the date and hour are printed because, as the tests show, the decoded time
            // holds whole hours; the decoded dealer is not shown.
            Console.WriteLine("Security ID:       {0} (serial {1}, encoded {2:yyyy-MM-dd HH}h)", strId, strSerial, timeEncoded);
            return 0;
        }
    }
}
