/*
 * Sends one bidirectional request to a printer and returns its answer. The request is a BIDI_BLOB
 * under a schema of the printer's status monitor, sent through winspool's SendRecvBidiData, the
 * call beneath the IBidiSpl interface.
 */
using System;
using System.Runtime.InteropServices;

namespace Garderio.PrinterSDK
{
    /// <summary>
    /// Wrapper of the bidirectional communication with a printer
    /// </summary>
    internal class WrapIBidi : PrinterBase
    {
        /// <summary>
        /// Version of the request container
        /// </summary>
        private const uint BIDI_VERSION = 1;

        /// <summary>
        /// Data type of a binary request and answer
        /// </summary>
        private const uint BIDI_BLOB = 7;

        /// <summary>
        /// Action that sends data to the printer
        /// </summary>
        private const string BIDI_ACTION_SET = "Set";

        /// <summary>
        /// Binary data of a request or an answer
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct BINARY_CONTAINER
        {
            internal uint cbBuf;
            internal IntPtr pData;
        }

        /// <summary>
        /// Typed data; the union's largest member, the binary container, stands for it
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct BIDI_DATA
        {
            internal uint dwBidiType;
            internal BINARY_CONTAINER biData;
        }

        /// <summary>
        /// One request: its number, schema and data
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct BIDI_REQUEST_DATA
        {
            internal uint dwReqNumber;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string pSchema;
            internal BIDI_DATA data;
        }

        /// <summary>
        /// A container of one request
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct BIDI_REQUEST_CONTAINER
        {
            internal uint Version;
            internal uint Flags;
            internal uint Count;
            internal BIDI_REQUEST_DATA aData;
        }

        /// <summary>
        /// One answer: its result, request number, schema and data
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct BIDI_RESPONSE_DATA
        {
            internal uint dwResult;
            internal uint dwReqNumber;
            internal IntPtr pSchema;
            internal BIDI_DATA data;
        }

        /// <summary>
        /// A container of one answer
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct BIDI_RESPONSE_CONTAINER
        {
            internal uint Version;
            internal uint Flags;
            internal uint Count;
            internal BIDI_RESPONSE_DATA aData;
        }

        /// <summary>
        /// Sends requests to the printer and receives its answers.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "SendRecvBidiData", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern uint SendRecvBidiData(IntPtr hPrinter, string pAction, ref BIDI_REQUEST_CONTAINER pReqData, out IntPtr ppResData);

        /// <summary>
        /// Frees the answers SendRecvBidiData gave.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "FreeBidiResponseContainer", SetLastError = true)]
        private static extern uint FreeBidiResponseContainer(IntPtr pData);

        /// <summary>
        /// A constructor
        /// </summary>
        /// <param name="printerName">Name of printer to talk to</param>
        internal WrapIBidi(String printerName)
            : base(printerName)
        {
        }

        /// <summary>
        /// Opens the printer, sends the data under the schema, and closes the printer.
        /// </summary>
        /// <param name="schema">Schema of the request</param>
        /// <param name="data">Bytes to send</param>
        /// <returns>The bytes of the answer, null when there is none</returns>
        internal byte[] PerformWholeSequence(string schema, byte[] data)
        {
            byte[] answer = null;
            IntPtr hPrinter = PrinterHelper.OpenPrinterHandle(this.m_printerName);
            if (hPrinter == IntPtr.Zero)
            {
                return null;
            }
            BIDI_REQUEST_CONTAINER request = new BIDI_REQUEST_CONTAINER();
            request.Version = BIDI_VERSION;
            request.Count = 1;
            request.aData.pSchema = schema;
            request.aData.data.dwBidiType = BIDI_BLOB;
            request.aData.data.biData.cbBuf = (uint)data.Length;
            request.aData.data.biData.pData = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, request.aData.data.biData.pData, data.Length);

            IntPtr pResponse;
            uint uiResult = SendRecvBidiData(hPrinter, BIDI_ACTION_SET, ref request, out pResponse);
            if (uiResult == 0 && pResponse != IntPtr.Zero)
            {
                BIDI_RESPONSE_CONTAINER response = (BIDI_RESPONSE_CONTAINER)Marshal.PtrToStructure(pResponse, typeof(BIDI_RESPONSE_CONTAINER));
                BIDI_RESPONSE_DATA responseData = response.aData;
                if (response.Count > 0 && responseData.dwResult == 0 && responseData.data.dwBidiType == BIDI_BLOB)
                {
                    answer = new byte[responseData.data.biData.cbBuf];
                    Marshal.Copy(responseData.data.biData.pData, answer, 0, answer.Length);
                }
                FreeBidiResponseContainer(pResponse);
            }
            Marshal.FreeHGlobal(request.aData.data.biData.pData);
            PrinterHelper.ClosePrinterHandle(hPrinter);
            return answer;
        }
    }
}
