/*
 * Sends single commands to a named printer through a PrinterInfo built in the constructor, for
 * reset, cleaning and ribbon calibration. Every public action goes through SendAPDU on that shared
 * instance. ResetPrinter also pauses and then polls CurrentActivity until the printer answers
 * again. Dispose drops the PrinterInfo reference, so the actions must be called before disposing.
 */
namespace Garderio.PrinterSDK
{
    using System;
    using System.Threading;

    public class PrinterManager : IDisposable
    {
        #region Private Members

        private bool m_isDisposed;
        private string m_pPrinterName;
        private PrinterInfo m_printerInfo = null;

        #endregion

        public PrinterManager(string pPrinterName)
        {
            m_pPrinterName = pPrinterName;
            m_printerInfo = new PrinterInfo(m_pPrinterName);
        }

        /// <summary>
        /// Wait until the current activiy is not CurrentActivityUnknown.
        /// Count 250 ms each time.
        /// </summary>
        /// <param name="numberSeconds"></param>
        /// <returns></returns>
        private CurrentActivity WaitForCommunicating(int numberSeconds)
        {
            CurrentActivity activity;
            // Counts 250 ms polls; the limit is numberSeconds * 4, so 200 seconds allows 800
            // polls, plus the time each query takes.
            int numIntervals = 0;
            do
            {
                // Sleeping before the first query means at least one poll happens, even when
                // numberSeconds is zero or negative.
                Thread.Sleep(250);
                activity = m_printerInfo.CurrentActivity();
                numIntervals++;
            }
            while (activity ==
                                CurrentActivity.CurrentActivityUnknown &&
                                numIntervals < numberSeconds * 4);
            // On timeout this is still CurrentActivityUnknown, so callers cannot tell a timeout
            // from a reply unless they check it.
            return activity;
        }

        public bool ResetPrinter()
        {
            bool success = false;
            m_printerInfo.SendAPDU(0x32, 0, 0, 0, 0, null);
            // Waits a fixed five seconds before polling begins, so a reset lasts at least that
            // long.
            Thread.Sleep(5000);
            // A printer that is still unknown when polling times out never came back, so the
            // reset is reported as failed.
            success = WaitForCommunicating(200) != CurrentActivity.CurrentActivityUnknown;
            return success;
        }

        public bool DoCleaning()
        {
            bool bSet = false;
            // Returns as soon as the command is sent and never waits for the cleaning cycle to
            // finish.
            m_printerInfo.SendAPDU(0x14, 8, 0, 0, 0, null);
            bSet = true;
            return bSet;
        }

        public bool DoRibbonCal()
        {
            bool bSet = false;
            m_printerInfo.SendAPDU(0x11, 0, 0, 0, 0, null);
            bSet = true;
            return bSet;
        }

        #region IDisposable implementation

        #pragma warning disable 1591
        /// <summary>
        /// Dispose objects
        /// </summary>
        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing after the first.
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    // Release managed resources.
                    DisposeManagedObjects();
                }
                // Release unmanaged resources.
                // If disposing is false, 
                // only the following code is executed.
                DisposeUnmanagedObjects();
                
                // Note disposing has been done
                m_isDisposed = true;
            }
        }

        // Implements Dispose Method
        protected virtual void DisposeUnmanagedObjects()
        {
        }

        // Implements Dispose method
        protected virtual void DisposeManagedObjects()
        {
            if (m_printerInfo != null)
            {
                // Clean up
                m_printerInfo = null;
            }
        }
        #pragma warning restore 1591

        #endregion // IDisposable
    }
}
