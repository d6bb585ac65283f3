/*
 * Exercise PrintJob against a TestPrinter whose stored values are what the printer reports, with
 * xUnit building a new class instance, and so a new TestPrinter, for each test. They cover the
 * magnetic track range, how FinishDoc waits on the activity value, and cancelling.
 */
using System.Threading;
using Xunit;

namespace Garderio.PrinterSDK.Tests
{
    public class PrintJobTests
    {
        private readonly TestPrinter m_printer = new TestPrinter();

        [Fact]
        public void MagElementsTakeTracksOneToThree()
        {
            using (PrintJob job = new PrintJob(m_printer.Name))
            {
                // Tracks 1 to 3 are accepted; 0 and 4 fall outside and are refused.
                Assert.True(job.AddPrintMagElement("1234", 1));
                Assert.True(job.AddPrintMagElement("1234", 3));
                Assert.False(job.AddPrintMagElement("1234", 0));
                Assert.False(job.AddPrintMagElement("1234", 4));
            }
        }

        [Fact]
        public void FinishDocWaitsUntilTheCardIsPrinted()
        {
            m_printer.Set("CurrentActivity", "2");
            using (PrintJob job = new PrintJob(m_printer.Name))
            {
                job.SetFeedTimeout(5);
                job.SetReadyTimeout(5);
                // After 600 ms the timer flips the activity from printing (2) to ready (1), so
                // FinishDoc must keep polling until then rather than return the first value it
                // reads.
                Timer timer = new Timer(o => m_printer.Set("CurrentActivity", "1"), null, 600, Timeout.Infinite);
                Assert.Equal(CurrentActivity.CurrentActivityReady, job.FinishDoc());
                timer.Dispose();
            }
        }

        [Fact]
        public void FinishDocStopsOnExceptionOrTimeout()
        {
            using (PrintJob job = new PrintJob(m_printer.Name))
            {
                // With both timeouts at zero FinishDoc returns whatever activity it finds: 6 gives
                // the exception state and 21 card feeding.
                job.SetFeedTimeout(0);
                job.SetReadyTimeout(0);
                m_printer.Set("CurrentActivity", "6");
                Assert.Equal(CurrentActivity.CurrentActivityException, job.FinishDoc());
                m_printer.Set("CurrentActivity", "21");
                Assert.Equal(CurrentActivity.CurrentActivityCardFeeding, job.FinishDoc());
            }
        }

        [Fact]
        public void CancelPurgesTheQueueAndWaitsForReady()
        {
            using (PrintJob job = new PrintJob(m_printer.Name))
            {
                job.SetReadyTimeout(1);
                Assert.Equal((int)CurrentActivity.CurrentActivityReady, job.CancelJob());
            }
            // Checked after disposal: the request log must show the queue purge.
            Assert.Contains("SetPrinter Purge", m_printer.Requests);
        }
    }
}
