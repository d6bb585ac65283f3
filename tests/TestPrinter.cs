/*
 * Printer folders for the stand-in spooler (stubs/spooler): one root folder for the whole run,
 * named by GARDERIO_PRINTERS before the first call, and one printer per test, a copy of the
 * sample printer that the test then changes.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Garderio.PrinterSDK.Tests
{
    internal sealed class TestPrinter
    {
        private static readonly string s_strRoot = CreateRoot();
        private static int s_iCount;
        private readonly string m_strFolder;

        internal string Name { get; }

        internal TestPrinter()
        {
            Name = "Test Printer " + Interlocked.Increment(ref s_iCount);
            m_strFolder = Path.Combine(s_strRoot, Name);
            string strSample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "..", "..", "..", "..", "stubs", "spooler", "printers", "Garderio Card Printer"));
            foreach (string strFile in Directory.GetFiles(strSample, "*", SearchOption.AllDirectories))
            {
                string strCopy = Path.Combine(m_strFolder, strFile.Substring(strSample.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(strCopy));
                File.Copy(strFile, strCopy);
            }
        }

        private static string CreateRoot()
        {
            string strRoot = Path.Combine(Path.GetTempPath(), "garderio-printers-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strRoot);
            Environment.SetEnvironmentVariable("GARDERIO_PRINTERS", strRoot);
            return strRoot;
        }

        internal void Set(string strValue, string strData)
        {
            File.WriteAllText(Path.Combine(m_strFolder, strValue), strData, Encoding.ASCII);
        }

        internal void Delete(string strValue)
        {
            File.Delete(Path.Combine(m_strFolder, strValue));
        }

        internal string Get(string strValue)
        {
            return File.ReadAllText(Path.Combine(m_strFolder, strValue), Encoding.ASCII);
        }

        internal byte[] GetBytes(string strValue)
        {
            return File.ReadAllBytes(Path.Combine(m_strFolder, strValue));
        }

        /// <summary>What the SDK asked the printer, a "call value" line each.</summary>
        internal string Requests
        {
            get
            {
                string strLog = Path.Combine(m_strFolder, "requests.log");
                return File.Exists(strLog) ? File.ReadAllText(strLog) : "";
            }
        }
    }
}
