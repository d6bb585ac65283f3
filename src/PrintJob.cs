/*
 * Builds a card print job in memory and sends it to a named printer through System.Drawing
 * printing. Text, image and magnetic-track elements are collected first, and then DoPrint,
 * DoMagJob or DoComboJob calls PrintCard. PrintCard edits the driver's DEVMODE through an XML
 * round trip and prints a document whose PrintPage handler draws the front face and, when needed,
 * the back face. The job-type flags and the page counter are shared between PrintCard and that
 * handler. After sending, FinishDoc or CancelJob polls PrinterInfo until the printer reports
 * printing, ready or an exception, or until a timeout passes.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Xml;

namespace Garderio.PrinterSDK
{
	/// <summary>
	/// This is the main class of the SDK. It provides methods to enable
	/// the application to print to one or more printers.
	/// There are a few things to keep in mind:
	/// 1. There can only be one instance of this class per printer.
	/// 2. It uses either LanvoRix.dll, LanvoRix.so, or OSXLanvoRix.dylib, depending on the platform.
	/// </summary>
    public class PrintJob : IDisposable
    {
		private const int DMORIENT_PORTRAIT   = 1;
		private const int DMORIENT_LANDSCAPE  = 2;

		internal enum FSDK_MAG_COERCIVITY
		{
			eFSDK_MAG_COERCIVITY_SUPER,
			eFSDK_MAG_COERCIVITY_HI,
			eFSDK_MAG_COERCIVITY_MEDIUM,
			eFSDK_MAG_COERCIVITY_LOW
		}

		/// <summary>
		/// To be used with SetCoercivity() method
		/// </summary>
		public enum MagCoercivitys
		{
			MAG_COERCIVITY_SUPER,

			MAG_COERCIVITY_HI,

			MAG_COERCIVITY_MEDIUM,

			MAG_COERCIVITY_LOW
		}

		/// <summary>
		/// Printer output text font color
		/// </summary>
        public enum FontColors
		{
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_WHITE	  = 0x00FFFFFF,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_YELLOW	  = 0x0000FFFF,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_MAGENTA    = 0x00FF00FF,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_CYAN	      = 0x00FFFF00,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_BLACK	  = 0x00000000,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_CLOUDBLUE  = 0x00DFB87F,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_DKGRAY     = 0x007F7F7F,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_LTGRAY     = 0x00c0c0c0,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_DKYELLOW   = 0x00007F7F,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_RED        = 0x000000FF,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_DKRED      = 0x0000007F,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_BLUE       = 0x00FF0000,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_DKBLUE     = 0x007F0000,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_DKCYAN     = 0x007F7F00,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_GREEN      = 0x0000FF00,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_DKGREEN    = 0x00007F00,
			/// <summary>
			/// Font color
			/// </summary>
			FONT_COLOR_DKMAGENTA  = 0x007F007F
		}
		/// <summary>
		/// Pass to AddPrintTextElement(...) method
		/// </summary>
		[Flags]
        public enum FontStyles
		{
			/// <summary>
			/// Bold text
			/// </summary>
			FONT_ATTRIBUTE_BOLD =      0x0001,
			/// <summary>
			/// Italic text
			/// </summary>
			FONT_ATTRIBUTE_ITALIC =    0x0002,
			/// <summary>
			/// Underlined text
			/// </summary>
			FONT_ATTRIBUTE_UNDERLINE = 0x0004,
			/// <summary>
			/// Strikethrough text
			/// </summary>
			FONT_ATTRIBUTE_STRIKEOUT = 0x0008
		}
		/// <summary>
		/// This is the constructor. You must pass the name of the printer to communicate with.
		/// You can get a list of installed printers with the PrinterHelper
		/// class.
		/// You can only have one instance of this class per printer.
		/// </summary>
		/// <param name="pPrinterName">Name of the printer</param>
		public PrintJob(string pPrinterName)
		{
			// Each instance is tied to one printer name and one PrinterInfo for that name, which
			// all later status polls and DEVMODE edits use.
			m_pPrinterName = pPrinterName;
			m_printJobTextElements = new ArrayList();
			m_printJobImageElements = new ArrayList();
			// Slots 0 to 2 hold tracks 1 to 3. A slot whose text is null counts as an empty track
			// in both IsThereAnElementThisSide and the PrintPage handler.
			m_writeTrack = new PrintJobMagElement[3];
			m_printerInfo = new PrinterInfo(m_pPrinterName);

			// Defaults are in seconds; the wait loops turn them into 250 ms polls, so 120 means up
			// to 480 polls.
			m_readyTimeout = 120;   // Seconds
			m_feedTimeout  = 50;    // Seconds
			// The job coercivity starts as the HI value and is used only when PrintCard finds a
			// Coercivity attribute in the driver XML.
			m_jobCoercivity = (int)MagCoercivitys.MAG_COERCIVITY_HI;
		}

#region public methods
		/// <summary>
		/// To set the time out for printing
		/// </summary>
		/// <param name="timeout">In seconds, default is 50</param>
		public void SetFeedTimeout(int timeout)
		{
			m_feedTimeout = timeout;
		}

		/// <summary>
		/// To set the time out for printer to get ready
		/// after print job is done
		/// </summary>
		/// <param name="timeout">In seconds, default is 120</param>
		public void SetReadyTimeout(int timeout)
		{
			m_readyTimeout = timeout;
		}

		/// <summary>
		/// This set coercivity for mag encoding. Default is Hi (2750Oe)
		/// This is used in mag encode jobs, it will fail if the card
		/// does not support the coercivity level
		/// </summary>
		/// <param name="coercivity">Mag coercivity to be used with MagEncode job</param>
		/// <returns>true if successful</returns>
		public bool SetCoercivity(int coercivity)
		{
			bool returnValue = true;

			// The value is stored as given and true is always returned; any int that matches no
			// MagCoercivitys value falls to the High case in PrintCard.
			m_jobCoercivity = coercivity;
			return returnValue;
		}
		/// <summary>
		/// Add a picture element to the job
		/// </summary>
		/// <param name="fileName">path to the file or the image bytes</param>
		/// <param name="isFileName">isFileName=TRUE then 'fileName' is a filename else 'fileName' is a byte array holding the image</param>
		/// <param name="x">X coordinate of where the graphic goes</param>
		/// <param name="y">Y coordinate of where the graphic goes</param>
		/// <param name="iFace">Card face the graphic will print on. 0 is the front or 1 is the back.</param>
		/// <returns>true if successful</returns>
		public bool AddPrintImageElement(Object fileName, int isFileName, int x, int y, int iFace)
		{
			bool returnValue = true;
			PrintJobImageElement printJobImageElement = new PrintJobImageElement();

			printJobImageElement.x = x;
			printJobImageElement.y = y;
			printJobImageElement.iFace = iFace;

			Image pPicture = null;
			// A nonzero isFileName makes fileName be cast to a string path; otherwise it is cast
			// to a byte array and decoded from a memory stream.
			if (isFileName != 0)
			{
				try 
				{
					pPicture = Image.FromFile((string)fileName);
				}
				catch 
				{
				}	

			}
			else
			{
				try
				{
					Stream s = new MemoryStream((byte[])fileName);
					pPicture = Image.FromStream(s);
				}
				catch
				{
				}
			}
			// A failed load is swallowed, so the element is still added with a null picture, and
			// the method still returns true. At print time drawing that null picture throws, and
			// the handler draws the text "File Not Found" in its place.
			printJobImageElement.pPicture = pPicture;
			m_printJobImageElements.Add(printJobImageElement); 
			return returnValue;
		}

		/// <summary>
		/// Add a text element to the job
		/// </summary>
		/// <param name="text">The text</param>
		/// <param name="x">X coordinate of where the text goes</param>
		/// <param name="y">Y coordinate of where the text goes</param>
		/// <param name="iFace">Card face the text will print on. 0 is the front or 1 is the back.</param>
		/// <param name="font">Font name</param>
		/// <param name="style">Font style</param>
		/// <param name="size">Font size</param>
		/// <param name="color">Font color</param>
		/// <returns>true if successful</returns>
		public bool AddPrintTextElement(string text, int x, int y, int iFace, 
			string font, int style, int size, int color)
		{
			bool returnValue = true;
			PrintJobTextElement printJobTextElement = new PrintJobTextElement();
			printJobTextElement.x = x;
			printJobTextElement.y = y;
			printJobTextElement.iFace = iFace;
			printJobTextElement.style = style;
			printJobTextElement.size = size;
			printJobTextElement.color = color;	
			printJobTextElement.text = text;
			printJobTextElement.font = font;

			// Elements are kept in insertion order and drawn in that order, so a text added later
			// is drawn over an earlier one that overlaps it.
			m_printJobTextElements.Add(printJobTextElement);
			
			return returnValue;
		}

		/// <summary>
		/// Add the mag data for a track.
		/// </summary>
		/// <param name="text">Mag data</param>
		/// <param name="index">Track to be encoded 1-3</param>
		/// <returns>true if successful</returns>
		public bool AddPrintMagElement(string text, int index)
		{
			bool returnValue = true;
			// Only tracks 1 to 3 are accepted. A second call for the same track replaces the
			// earlier data.
			if (index >= 1 && index <= 3)
			{
				// The data is prefixed with a tilde and the track number, so track 2 with "1234"
				// is stored as "~21234", and that is the string later drawn on the page.
				m_writeTrack[index-1].text = "~" + index.ToString() + text;
				m_writeTrack[index-1].trackNumber = index;
			}
			else
			{
				returnValue = false;
			}
			return returnValue;
		}

		/// <summary>
		/// To print a card
		/// </summary>
		/// <param name="jobName">The name for the document</param>
		/// <returns>true if successful</returns>
		public bool DoPrint(string jobName)
		{
			bool rc = true;
			// Images and text are sent without mag data. True is returned whatever happens to the
			// job, so the outcome has to be read from FinishDoc.
			PrintCard( jobName, true,  true,  false, null);
			return rc;
		}

		/// <summary>
		/// To encode mag data
		/// </summary>
		/// <param name="jobName">The name for the document</param>
		/// <returns>true if successful</returns>
		public bool DoMagJob(string jobName)
		{
			bool rc = true;
			// Only the mag tracks are drawn, and no XML file is given, so PrintCard edits the
			// driver's current settings.
			PrintCard( jobName, false, false, true, null);
			return rc;
		}

		/// <summary>
		/// To encode mag data and print a card
		/// </summary>
		/// <param name="jobName">The name for the document</param>
		/// <param name="xmlFileName">Path for the .XML job file</param>
		/// <returns>true if successful</returns>
		public bool DoComboJob(string jobName, string xmlFileName)
		{
			bool rc = true;
			// Passing xmlFileName makes PrintCard load DEVMODE from that file instead of adjusting
			// the current settings.
			PrintCard( jobName, true,  true,  true, xmlFileName);
			return rc;
		}


		/// <summary>
		/// To complete the printing process after AddPrintElement() calls.
		/// </summary>
		/// <returns>The printer's activities(will return different value if no prvious job)</returns>
		public CurrentActivity FinishDoc()
		{
			// The job is first given the feed timeout to start printing. The ready wait runs only
			// if that first wait did not end on an exception, and the last state seen is returned.
			CurrentActivity rc = WaitForPrintingOrException(m_feedTimeout);

			if (rc != CurrentActivity.CurrentActivityException)
			{
				rc = WaitForReadyOrException(m_readyTimeout);
			}
			return rc;
		}

		/// <summary>
		/// To cancel the printing process
		/// </summary>
		/// <returns>The printer's current activity</returns>
		public int CancelJob()
		{
			// All jobs queued on the printer are cancelled, not only this one. The method then
			// waits up to the ready timeout and returns the final state as an int.
			PrinterHelper.CancelAllJobs(m_pPrinterName);
			CurrentActivity rc = WaitForReadyOrException(m_readyTimeout);
			return (int)rc;
		}

        #endregion

		#region private methods


        /// <summary>
        /// The printer is polled every 250 ms until it reports Printing, Unknown or Exception, or
        /// until numberSeconds times 4 polls have run; 50 seconds gives 200 polls. The do-while
        /// always polls at least once, even for a zero timeout.
        /// </summary>
        private CurrentActivity WaitForPrintingOrException(int numberSeconds)
        {
            CurrentActivity rc;
            int j = 0;
            do
            {
                System.Threading.Thread.Sleep(250);
                rc = m_printerInfo.CurrentActivity();
                j++;
            }
            while ((rc != CurrentActivity.CurrentActivityUnknown) && (rc != CurrentActivity.CurrentActivityPrinting) && (rc != CurrentActivity.CurrentActivityException) && (j < (numberSeconds * 4)));

            return rc;
        }

        /// <summary>
        /// This is the same loop as WaitForPrintingOrException, but it stops on Ready instead of
        /// Printing.
        /// </summary>
        private CurrentActivity WaitForReadyOrException(int numberSeconds)
        {
            CurrentActivity rc;
            int j = 0;
            do
            {
                System.Threading.Thread.Sleep(250);
                rc = m_printerInfo.CurrentActivity();
                j++;
            }
            while ((rc != CurrentActivity.CurrentActivityUnknown) && (rc != CurrentActivity.CurrentActivityReady) && (rc != CurrentActivity.CurrentActivityException) && (j < (numberSeconds * 4)));

            return rc;
        }

		//Utility function 
		/// <summary>
		/// Check if there is anything to be printed at this side of the card
		/// </summary>
		/// <param name="front">True if the side is front, false if the side is back</param>
		/// <returns>true if there is at least one element on this side of card</returns>
		private bool IsThereAnElementThisSide(bool front)
		{
			// Images are checked first, then text, and then, for the front only, the mag tracks;
			// each check runs only while nothing has been found yet.
			bool bElementThisSide = false;
			if (!bElementThisSide)
			{
				foreach (PrintJobImageElement printJobImageElement in m_printJobImageElements)
				{
					if (printJobImageElement.iFace == 0 && front == true ||
						printJobImageElement.iFace == 1 && front == false)
					{
						bElementThisSide = true;
						break;
					}
				}
			}

			if (!bElementThisSide)
			{
				foreach (PrintJobTextElement printJobTextElement in m_printJobTextElements)
				{
					if (printJobTextElement.iFace == 0 && front == true ||
						printJobTextElement.iFace == 1 && front == false)
					{
						bElementThisSide = true;
						break;
					}
				}
			}

			if (!bElementThisSide)
			{
				// Mag tracks count only toward the front, because the handler draws them only on
				// even page numbers.
				if (front == true)
				{
					for (int i=0; i<3; i++)
					{
						if (m_writeTrack[i].text != null)
						{
							bElementThisSide = true;
							break;
						}
					}
				}
			}
			return bElementThisSide;
		}


		/// <summary>
		/// This method builds and sends the appropriate document to the printer based on which
		/// parameters are set, using the standard print screen behind the scenes
		/// </summary>
		/// <param name="jobName">document name</param>
		/// <param name="doImages">print images</param>
		/// <param name="doText">print texts</param>
		/// <param name="doMag">encode mag stripe</param>
		/// <param name="xmlFileName">file name of an .XML file for extra printer infomation</param>
		private void PrintCard( string jobName, bool doImages, bool doText, bool doMag, string xmlFileName)
		{
			string xmlText="";
			// These flags are read by m_printDocument_PrintPage during pd.Print, so they must be
			// set before that call.
			m_doingMag = doMag;
			m_doingText = doText;
			m_doingImages = doImages;

			//Get current printer settings.
			System.Drawing.Printing.StandardPrintController standardPrintCtrl = new System.Drawing.Printing.StandardPrintController();
			System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
			//Set the printer name.
			pd.PrinterSettings.PrinterName = m_pPrinterName;

			// GetHdevmode returns a global memory handle that the caller owns. It is locked here
			// to get a pointer that PrinterInfo can read and write in place.
			IntPtr hDevmode = pd.PrinterSettings.GetHdevmode();
			IntPtr pDevmode = GlobalLock(hDevmode);
			if(xmlFileName != null)
			{
				m_printerInfo.XMLToDevmode(xmlFileName, pDevmode);
			}
			else if (m_printerInfo.DevmodeToXMLEx(ref xmlText, pDevmode))
			{
				XmlDocument doc =  new XmlDocument();

				doc.LoadXml(xmlText);
				XmlNode rootNode = doc.DocumentElement;
				// Each attribute is edited only if its name appears in the XML text. If an
				// Orientation attribute is present, it is always forced to Landscape.
				if (xmlText.Contains("Orientation="))
				{
					XmlNode cardNode = rootNode.SelectSingleNode("CARD");
					cardNode.Attributes["Orientation"].Value = "Landscape";
				}

				if (xmlText.Contains("Coercivity="))
				{
					XmlNode cardNode = rootNode.SelectSingleNode("MAGENCODE");
					// MAG_COERCIVITY_HI, the default, and any unmatched value all take the default
					// branch and select High.
					switch (m_jobCoercivity)
					{
						case (int)MagCoercivitys.MAG_COERCIVITY_LOW:
							cardNode.Attributes["Coercivity"].Value = "Low (300 Oe)";
							break;
						case (int)MagCoercivitys.MAG_COERCIVITY_SUPER:
							cardNode.Attributes["Coercivity"].Value = "Super(4,000 Oe)";
							break;
						case (int)MagCoercivitys.MAG_COERCIVITY_MEDIUM:
							cardNode.Attributes["Coercivity"].Value = "Medium(600 Oe)";
							break;
						default:
							cardNode.Attributes["Coercivity"].Value = "High(2,750 Oe)";
							break;
					}

				}

				if (xmlText.Contains("AutoDetect=") || xmlText.Contains("BothSides=") || xmlText.Contains("SplitRibbon="))
				{
					XmlNode devNode = rootNode.SelectSingleNode("DEVICE");

					if (xmlText.Contains("AutoDetect="))
					{
						devNode.Attributes["AutoDetect"].Value = "TRUE";
					}
					if (xmlText.Contains("BothSides="))
					{
						// BothSides becomes TRUE only when both faces have content. For example,
						// text on the back plus mag data alone on the front still counts as two
						// sides.
						if (IsThereAnElementThisSide(true) && IsThereAnElementThisSide(false))
						{
							devNode.Attributes["BothSides"].Value = "TRUE";
						}
						else
						{
							devNode.Attributes["BothSides"].Value = "FALSE";
						}
					}
					if (xmlText.Contains("SplitRibbon="))
					{
						devNode.Attributes["SplitRibbon"].Value = "TRUE";
					}
				}
				// The edited XML is written back into the same locked DEVMODE memory before it is
				// applied to the settings.
				m_printerInfo.XMLToDevmodeEx(doc.InnerXml, pDevmode);

			}

			// The edited DEVMODE is applied to both the page settings and the printer settings,
			// which copy it. This makes it possible to release the handle afterwards.
			pd.PrinterSettings.DefaultPageSettings.SetHdevmode(pDevmode);
			pd.PrinterSettings.SetHdevmode(pDevmode);

			// The handle is unlocked before it is freed. Both steps must come after the
			// SetHdevmode calls that read from it.
			GlobalUnlock(hDevmode);
			GlobalFree(hDevmode);

			pd.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
			pd.PrinterSettings.Copies = 1; // (only print one side of one page)

			//Execute the print document (this will cause the PrintPage event execute as well).
			pd.PrintController = standardPrintCtrl;
			pd.DocumentName = jobName;

			// Get ready for PrintPage from standard print controller.
			m_iPageNumber = 0;
			// Each call uses a new PrintDocument, so the handler is attached exactly once per job.
			pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(m_printDocument_PrintPage);

			// Print raises PrintPage for each face before it returns, but the printer may still be
			// busy afterwards, which is why FinishDoc polls.
			pd.Print();
		}
		[System.Runtime.InteropServices.DllImport("kernel32.dll", ExactSpelling=true, CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]

		static extern private IntPtr GlobalLock(IntPtr hMem);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", ExactSpelling=true, CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]

		static extern private IntPtr GlobalUnlock(IntPtr hMem);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", ExactSpelling=true, CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]

		static extern private int GlobalFree(IntPtr hMem);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern uint GetLastError();
		
		
		/// <summary>
		/// This function utilizes the standard printing window to print the jobs
		/// </summary>
		private void m_printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			int i;

			// print mag for one pass
			if (m_doingMag == true && ((m_iPageNumber & 01) == 0))
			{
				for (i=0; i<3; i++)
				{
					if (m_writeTrack[i].text != null)
					{
						Font magFont = new Font("Ariel", 1);
						e.Graphics.DrawString( m_writeTrack[i].text,    magFont,  
              			Brushes.Black, 0, 0);
						magFont.Dispose();
					}
				}
			}
			// print images if requested
			if (m_doingImages == true)
			{
				foreach(PrintJobImageElement printJobImageElement in m_printJobImageElements)
				{
					// Face 0 is drawn on even page numbers and face 1 on odd ones. Elements with
					// any other face value are never drawn.
					if (printJobImageElement.iFace == 0 && (m_iPageNumber & 01) == 0 || 
						(printJobImageElement.iFace == 1 && (m_iPageNumber & 01) == 1))
					{
						try
						{

							e.Graphics.DrawImageUnscaled(printJobImageElement.pPicture, 
								printJobImageElement.x, printJobImageElement.y);
						}
						catch 
						{
							Font notFoundFont = new Font("Ariel", 10);
							e.Graphics.DrawString( "File Not Found",   notFoundFont,  
              				Brushes.Black,	printJobImageElement.x, printJobImageElement.y);
							notFoundFont.Dispose();
						}
					}
				}
			}

			//print text elements
			if (m_doingText == true)
			{
				foreach(PrintJobTextElement printJobTextElement in m_printJobTextElements)
				{
					if (printJobTextElement.iFace == 0 && (m_iPageNumber & 01) == 0 || 
						(printJobTextElement.iFace == 1 && (m_iPageNumber & 01) == 1))
					{
						// The FontStyles bits match System.Drawing.FontStyle (Bold 1, Italic 2,
						// Underline 4, Strikeout 8), so the cast keeps the style.
						Font printFont = new Font (printJobTextElement.font, printJobTextElement.size, 
							(FontStyle) printJobTextElement.style);
						// FromWin32 reads the int as 0x00BBGGRR. So FONT_COLOR_RED, 0x000000FF,
						// gives red, and FONT_COLOR_BLUE, 0x00FF0000, gives blue.
						SolidBrush printBrush = new SolidBrush(ColorTranslator.FromWin32(printJobTextElement.color));
						e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
						e.Graphics.DrawString (
            	 			printJobTextElement.text, 
            	 			printFont, 
            	 			printBrush, 
            	 			printJobTextElement.x, 
            	 			printJobTextElement.y);
						printFont.Dispose();
						printBrush.Dispose();
					}
				}
			}

			//If we are on the first pass which is the front face of card, see if there was anything added for the back.
			//Set hasMorePages if yes.
			if (m_iPageNumber == 0)
			{
				// After the front, a second page is requested only if the back has images or text.
				// The counter becomes 1, so the next call draws face 1 and then ends the document.
				e.HasMorePages = IsThereAnElementThisSide(false);
				m_iPageNumber++;
			}
			else
			{
				e.HasMorePages = false;
			}
		}
		#endregion


		#region Private Member Variables
		private string				m_pPrinterName;
		private ArrayList			m_printJobTextElements;
		private ArrayList			m_printJobImageElements;
		private PrintJobMagElement[] m_writeTrack;
		private int					m_jobCoercivity;
		private int					m_readyTimeout;
		private int					m_feedTimeout;
		private PrinterInfo			m_printerInfo;

		//IDisposable stuff
		private bool m_isDisposed = false;

		/// <summary>
		/// The counter is set by PrintCard and read by the PrintPage handler; its lowest bit
		/// selects the face being drawn.
		/// </summary>
		private int m_iPageNumber;
        private bool m_doingMag;
		private	bool m_doingText;
        private bool m_doingImages;

		#endregion
      
		#region IDisposable members
		/// <summary>
		/// Actual disposable
		/// </summary>
		public virtual void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// IDisposable implementation 
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls do nothing after the first one.
			if(!this.m_isDisposed)
			{
				if(disposing == true)
				{
					// Dispose managed objects...
					DisposeManagedObjects();
				}
				// Dispose unmanaged objects
				DisposeUnmanagedObjects();
			
				// Set field indicating this object has been disposed of
				m_isDisposed = true;
			}
		}

		/// <summary>
		/// Implementation of disposing of native (unmanaged) objects...
		/// </summary>
		protected virtual void DisposeUnmanagedObjects()
		{
		}
		
		/// <summary>
		/// Implementation of disposing of managed objects...
		/// </summary>
		protected virtual void DisposeManagedObjects()
		{
			// Images loaded for the job hold GDI handles and, for files, a lock on the file.
			foreach (PrintJobImageElement printJobImageElement in m_printJobImageElements)
			{
				if (printJobImageElement.pPicture != null) printJobImageElement.pPicture.Dispose();
			}
		}
		#endregion
	}
}
