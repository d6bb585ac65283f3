/*
 * Encodes a printer's serial number with the current local hour and date into an eight-character
 * ID, decodes such IDs, and reads or writes the printer's security settings through PrinterHelper
 * by printer name. The encoder packs 48 bits into two integers and emits them six bits at a time
 * from a 64-character alphabet; the decoder reverses this through convertCharToSixBits and
 * convertCharToBuf. The file-name properties keep UTF-16 text in stored settings, unlike the ASCII
 * text of live values. OEMSecurityEnabled parses the live "SecurityInfo" list, which
 * EnableOEMSecurity polls after asking the monitor to switch the feature on.
 */
using System;
using System.Text;
using System.Threading;

namespace Garderio.PrinterSDK
{
    /// <summary>
    /// Provides Secure OEM ID encoding and decoding functionality and configuration.
    /// </summary>
    public class Security : PrinterBase
    {
        /// <summary>
        /// Passes the printer name to PrinterBase, which holds it as m_printerName for every call
        /// in this class.
        /// </summary>
        public Security(string printerName) : base(printerName)
        {
        }

        /// <summary>
        /// Allows developers to enable the secure oem functionality from within an application.
        /// </summary>
        /// <returns>true if command succeded, false if it failed.</returns>
        public bool EnableOEMSecurity()
        {
            bool bSuccess = true;

            // Reading this live value is itself the request to the printer's status monitor, so
            // the text it returns is not used.
            PrinterHelper.GetPrinterData(this.m_printerName, "EnableOemSupplies", true, true);

            // Wait for a few seconds to make sure the monitor had a chance to enable and that it will be correctly picked up.
            Thread.Sleep(4000);

            // Success is judged only by the later "SecurityInfo" read, so a printer that cannot be
            // opened reports not enabled and the method returns false.
            if (false == OEMSecurityEnabled)
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Generates the SecureID for a given printer, based on its serial number.
        /// </summary>
        /// <returns>The secure id generated.</returns>
        public string EncodeSecurityID()
        {
            string sReturn;
            PrinterInfo prnInfo = new PrinterInfo(m_printerName);
            string sSerialNumber;
            int nSerialNumber = 0;
            UInt64 ullSerialNumber;
            int nSigValue;

            // The serial is read as one leading letter followed by a decimal number, such as
            // "B123".
            sSerialNumber = prnInfo.SerialNumber;

            if (sSerialNumber == null)
            {
                sReturn = "Error!";
            }
            else
            {
                byte[] charSerialNumber = Encoding.ASCII.GetBytes(sSerialNumber);
                // The leading letter becomes the signature value, 'A' giving 0 and 'B' giving 1;
                // only its low three bits are packed below.
                nSigValue = charSerialNumber[0] - 'A';
                try
                {
                    sSerialNumber = sSerialNumber.Substring(1);
                    // Digits that do not parse, as when the serial is a single letter, give 0.
                    // Only the low 24 bits of the number reach the ID, so 123 stays 123, but
                    // values above 16777215 wrap.
                    ullSerialNumber = Convert.ToUInt64(sSerialNumber);
                    nSerialNumber = (int)ullSerialNumber;
                }
                catch (FormatException)
                {
                    nSerialNumber = 0;
                }
                DateTime tdnow = DateTime.Now;
                int nHour = tdnow.Hour;
                int nMonth = tdnow.Month;
                int nYear = tdnow.Year;
                // The year is kept as its offset from the base year that DecodeSecurityID adds
                // back, and only five bits of it are packed, so it repeats every 32 years.
                nYear -= 2004;
                int nDay = tdnow.Day;
                int nLower32 = nSerialNumber;
                int nUpper16 = 0;
                //
                // Pack the data into bits.
                //  1. add in the secure id bits and the hour bits to the lower 32 bits
                nLower32 = (nLower32 & 0x00ffffff) | ((nHour & 0x1F) << 24);
                // 	2. add in the secure id value
                nLower32 = nLower32 | ((nSigValue & 0x07) << 29);
                // 	3. put the month, year, and day bits in the upper 16 bits.
                nUpper16 = (nMonth & 0x0F);
                // 	4. add in the year bits to the upper 16 bits
                nUpper16 = (nUpper16 | ((nYear & 0x1F) << 4));
                // 	5. add in the day bits to the upper 16 bits
                nUpper16 = ((nUpper16) | ((nDay & 0x1F) << 9));

                // The 48 packed bits fill eight characters of six bits each, least significant
                // first. Characters 0 to 4 take bits 0 to 29 of nLower32, character 5 joins its
                // top two bits with the low four of nUpper16, and characters 6 and 7 take the
                // remaining twelve.
                char[] charBuf = new char[8];
                //  6. Convert nLower32 to base 64 values and load them into the char buffer (lsb first).
                charBuf[0] = convertSixBitsToChar((nLower32 & 0x3f));
                nLower32 = (int)((uint)nLower32 >> 6);
                // Example: serial "B123" at hour 14 gives nLower32 = 123 | 14 << 24 | 1 << 29 =
                // 771752059. Character 0 was 59, or '7', and this character is (771752059 >> 6) &
                // 63 = 1, or 'B'.
                charBuf[1] = convertSixBitsToChar((nLower32 & 0x3f));
                nLower32 = (int)((uint)nLower32 >> 6);
                charBuf[2] = convertSixBitsToChar((nLower32 & 0x3f));
                nLower32 = (int)((uint)nLower32 >> 6);
                charBuf[3] = convertSixBitsToChar((nLower32 & 0x3f));
                nLower32 = (int)((uint)nLower32 >> 6);
                charBuf[4] = convertSixBitsToChar((nLower32 & 0x3f));
                nLower32 = (int)((uint)nLower32 >> 6);
                // After five shifts only bits 30 and 31 of nLower32 remain, so they form the low
                // two bits of this character and the month occupies its bits 2 to 5.
                charBuf[5] = convertSixBitsToChar(((nLower32 & 0x3) + ((nUpper16 & 0x0f) << 2)));

                //  7. Convert the nUpper16 bits to base64 values and add them to the char buffer
                nUpper16 = (int)((uint)nUpper16 >> 4);
                // nUpper16 was shifted past the four month bits already used, so this character
                // holds the five year bits and the lowest day bit, and character 7 holds the other
                // four day bits.
                charBuf[6] = convertSixBitsToChar((nUpper16) & 0x3f);
                nUpper16 = (int)((uint)nUpper16 >> 6);
                charBuf[7] = convertSixBitsToChar((nUpper16 & 0x3f));

                sReturn = new string(charBuf);
            }

            return sReturn;
        }


        /// <summary>
        /// Maps 0 to 25 to 'A' to 'Z', 26 to 51 to 'a' to 'z', 52 to 61 to '0' to '9', 62 to '@'
        /// and 63 to '#'. The mask first brings any input into 0 to 63, so the space default is
        /// never returned.
        /// </summary>
        private char convertSixBitsToChar(int  nSixBits)
        {
            char cReturn = ' ';
            nSixBits = nSixBits & 0x3f;
            if (nSixBits < 26)
            {
                cReturn = Convert.ToChar('A' + nSixBits);
            }
            else if (nSixBits < 52)
            {
                cReturn = Convert.ToChar(('a' + nSixBits) - 26);
            }
            else if (nSixBits < 62)
            {
                cReturn = Convert.ToChar(('0' + nSixBits) - 52);
            }
            else if (62 == nSixBits)
            {
                cReturn = '@';
            }
            else if (63 == nSixBits)
            {
                cReturn = '#';
            }

            return cReturn;
        }

        /// <summary>
        /// Inverse of convertSixBitsToChar. Any character outside the 64-character alphabet reads
        /// as 0, the same as 'A', so a mistyped ID decodes without an error.
        /// </summary>
        private int convertCharToSixBits(char cCharacter)
        {
            int nReturn = 0;
            if (cCharacter >= 'A' && cCharacter <= 'Z')
            {
                nReturn = cCharacter - 'A';
            }
            else if (cCharacter >= 'a' && cCharacter <= 'z')
            {
                nReturn = ((cCharacter - 'a') + 26);
            }
            else if (cCharacter >= '0' && cCharacter <= '9')
            {
                nReturn = ((cCharacter - '0') + 52);
            }
            else if ('@' == cCharacter)
            {
                nReturn = 62;
            }
            else if ('#' == cCharacter)
            {
                nReturn = 63;
            }
            nReturn = nReturn & 0x3f;
            return nReturn;

        }

        /// <summary>
        /// Decodes a secure ID
        /// </summary>
        /// <param name="securityID">string of characters from the Secure ID</param>
        /// <param name="serialNumber">returned serial number component of the Secure ID</param>
        /// <param name="timeEncoded">returns the time the security id was generated.</param>
        /// <param name="dealerID">dealer id obtained from the secure id (not available, we hardcode)</param>
        public void DecodeSecurityID(string securityID, out string serialNumber, out DateTime timeEncoded, out string dealerID)
        {
            int nLower32 = 0;
            int nUpper16 = 0;
            // The ID needs at least eight characters, because convertCharToBuf indexes characters
            // 0 to 7 and indexing past the end throws.
            convertCharToBuf(securityID, ref nLower32, ref nUpper16);
            // The fields come back from the bit positions EncodeSecurityID packed them into: the
            // serial in bits 0 to 23, the hour from bit 24, and the month, year offset and day in
            // nUpper16.
            int nserialnumber = nLower32 & 0x00ffffff;
            int hour = (nLower32 >> 24) & 0x1f;
            int sigid = (nLower32 >> 29) & 3;
            int month = nUpper16 & 0x000f;
            int year = (nUpper16 >> 4) & 0x1f;
            year += 2004;
            int day = (nUpper16 >> 9) & 0x1f;
            // The serial is rebuilt as a letter from the signature bits plus the decimal number,
            // so "B123" comes back as "B123", but leading zeros in the original digits are lost.
            string serialnumber = new string(Convert.ToChar('A' + sigid), 1);
            serialnumber += nserialnumber.ToString();
            serialNumber = serialnumber;
            // The date fields are joined with dots and split again below, which leaves year,
            // month, day and hour in sParsedDate[0] to [3].
            string decodeDate = year.ToString() + "." + month.ToString() + "." + day.ToString() + "." + hour.ToString();		
            dealerID = "N/A";
            string[] sParsedDate = decodeDate.Split(new char[] { '.' });
            // DateTime.Parse reads the "M/D/Y" text using the current culture's date order, and
            // the hour is then added to midnight of that day.
            timeEncoded = DateTime.Parse(String.Format("{0}/{1}/{2}", sParsedDate[1], sParsedDate[2], sParsedDate[0])).AddHours(double.Parse(sParsedDate[3]));
        }

        /// <summary>
        /// Rebuilds the two integers the encoder filled. Characters 0 to 4 give bits 0 to 29 of the
        /// lower value, character 5 splits into its low two bits at bits 30 and 31 and its high
        /// four as the start of the upper value, and characters 6 and 7 fill upper bits 4 to 15.
        /// </summary>
        private void convertCharToBuf(string sSecureID, ref int pnLower32, ref int pnUpper16)
        {
            int nLower32, nUpper16;
            int buf = convertCharToSixBits(sSecureID[0]);

            nLower32 = buf;
            buf = convertCharToSixBits(sSecureID[1]);
            nLower32 |= buf << 6;
            buf = convertCharToSixBits(sSecureID[2]);
            nLower32 |= (buf) << 12;
            buf = convertCharToSixBits(sSecureID[3]);
            nLower32 |= buf << 18;
            buf = convertCharToSixBits(sSecureID[4]);
            nLower32 |= buf << 24;
            buf = convertCharToSixBits(sSecureID[5]);
            nLower32 |= ((buf & 3) << 30);
            nUpper16 = buf >> 2;

            buf = convertCharToSixBits(sSecureID[6]);
            nUpper16 |= (buf) << 4;
            buf = convertCharToSixBits(sSecureID[7]);
            nUpper16 |= (buf) << 10;

            pnUpper16 = nUpper16;
            pnLower32 = nLower32;
        }

        /// <summary>
        /// Reads the stored setting, not a live value, as UTF-16 text, and a missing or empty value
        /// reads as "(Unknown)". The setter writes the string's UTF-16 bytes without a terminator
        /// and does not check whether the spooler accepted them.
        /// </summary>
        public string ConfigurationFile
        {
            get
            {
                string sReturnString = null;
                byte[] bData = null;
                UInt32 bytecount = 0;
                bData = PrinterHelper.GetPrinterDataByteArray(this.m_printerName, DorsaliaData.OEMMON_REG_CONFIG_FILE, false, false, ref bytecount);
                if (null != bData)
                {
                    // GetPrinterDataByteArray leaves room past count, so this index stays inside
                    // the array. The whole array is then decoded and its padding NULs are trimmed.
                    bData[bytecount] = 0;
                    sReturnString = Encoding.Unicode.GetString(bData);
                    sReturnString = sReturnString.Trim('\0');
                }
                if (null == sReturnString || 0 == sReturnString.Length)
                {
                    sReturnString = "(Unknown)";
                }
                return sReturnString;
            }
            set
            {
                byte[] encodedBytes = Encoding.Unicode.GetBytes(value);
                PrinterHelper.SetPrinterData(this.m_printerName, DorsaliaData.OEMMON_REG_CONFIG_FILE, encodedBytes);
            }
        }

        /// <summary>
        /// Uses the same read and write pattern as ConfigurationFile, under the stored value
        /// "SecureImageFile".
        /// </summary>
        public string ImageFile
        {
            get
            {
                string sReturnString = null;
                byte[] bData = null;
                UInt32 bytecount = 0;
                bData = PrinterHelper.GetPrinterDataByteArray(this.m_printerName, "SecureImageFile", false, false, ref bytecount);
                if (null != bData)
                {
                    bData[bytecount] = 0;
                    sReturnString = Encoding.Unicode.GetString(bData);
                    sReturnString = sReturnString.Trim('\0');
                }
                if (null == sReturnString || 0 == sReturnString.Length)
                {
                    sReturnString = "(Unknown)";
                }
                return sReturnString;
            }
            set
            {
                byte[] encodedBytes = Encoding.Unicode.GetBytes(value);
                PrinterHelper.SetPrinterData(this.m_printerName, "SecureImageFile", encodedBytes);
            }
        }

        /// <summary>
        /// Uses the same pattern as ConfigurationFile, under the stored value
        /// "SecureImageFileBack".
        /// </summary>
        public string ImageFileBack
        {
            get
            {
                string sReturnString = null;
                byte[] bData = null;
                UInt32 bytecount = 0;
                bData = PrinterHelper.GetPrinterDataByteArray(this.m_printerName, "SecureImageFileBack", false, false, ref bytecount);
                if (null != bData)
                {
                    bData[bytecount] = 0;
                    sReturnString = Encoding.Unicode.GetString(bData);
                    sReturnString = sReturnString.Trim('\0');
                }
                if (null == sReturnString || 0 == sReturnString.Length)
                {
                    sReturnString = "(Unknown)";
                }
                return sReturnString;
            }
            set
            {
                byte[] encodedBytes = Encoding.Unicode.GetBytes(value);
                PrinterHelper.SetPrinterData(this.m_printerName, "SecureImageFileBack", encodedBytes);
            }
        }

        /// <summary>
        /// Uses the same pattern as ConfigurationFile, under the stored value
        /// "InhibitImageFileBack".
        /// </summary>
        public string InhibitImageFileBack
        {
            get
            {
                string sReturnString = null;
                byte[] bData = null;
                UInt32 bytecount = 0;
                bData = PrinterHelper.GetPrinterDataByteArray(this.m_printerName, "InhibitImageFileBack", false, false, ref bytecount);
                if (null != bData)
                {
                    bData[bytecount] = 0;
                    sReturnString = Encoding.Unicode.GetString(bData);
                    sReturnString = sReturnString.Trim('\0');
                }
                if (null == sReturnString || 0 == sReturnString.Length)
                {
                    sReturnString = "(Unknown)";
                }
                return sReturnString;
            }
            set
            {
                byte[] encodedBytes = Encoding.Unicode.GetBytes(value);
                PrinterHelper.SetPrinterData(this.m_printerName, "InhibitImageFileBack", encodedBytes);
            }
        }

        /// <summary>
        /// Uses the same pattern as ConfigurationFile, under the stored value
        /// "InhibitImageFileFront".
        /// </summary>
        public string InhibitImageFileFront
        {
            get
            {
                string sReturnString = null;
                byte[] bData = null;
                UInt32 bytecount = 0;
                bData = PrinterHelper.GetPrinterDataByteArray(this.m_printerName, "InhibitImageFileFront", false, false, ref bytecount);
                if (null != bData)
                {
                    bData[bytecount] = 0;
                    sReturnString = Encoding.Unicode.GetString(bData);
                    sReturnString = sReturnString.Trim('\0');
                }
                if (null == sReturnString || 0 == sReturnString.Length)
                {
                    sReturnString = "(Unknown)";
                }
                return sReturnString;
            }
            set
            {
                byte[] encodedBytes = Encoding.Unicode.GetBytes(value);
                PrinterHelper.SetPrinterData(this.m_printerName, "InhibitImageFileFront", encodedBytes);
            }
        }

        /// <summary>
        /// Looks up pLabel in the live "SecurityInfo" list of "Label=value;" entries and returns
        /// the number that follows it. It returns 0 when the list is empty, the label is missing or
        /// the value is not a number. Example: with "OemSupplies=1;" the text after the label and
        /// its '=' is "1;", which is cut at ';' to "1".
        /// </summary>
        private int GetSecurityStatus(string pLabel)
        {
            string str = PrinterHelper.GetPrinterData(m_printerName, "SecurityInfo", true, true);
            if ((str != null) && (str.Length != 0))
            {
                if (!str.Contains(pLabel))
                {
                    return 0;
                }
                int index = str.IndexOf(pLabel);
                // The + 1 skips the single separator character that follows the label.
                str = str.Substring(index + pLabel.Length + 1);
                index = str.IndexOf(";");
                str = str.Substring(0, index);
                try
                {
                    return Convert.ToInt32(str);
                }
                catch (FormatException)
                {
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Determines if the OEM Security function is enabled
        /// </summary>
        public bool OEMSecurityEnabled
        {
            get
            {
                bool ret = true;
                // Any nonzero value after "OemSupplies" counts as enabled.
                int i = GetSecurityStatus("OemSupplies");
                if (i == 0)
                {
                    ret = false;
                }
                return ret;
            }
        }
    }
}
