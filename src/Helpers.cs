using System.Drawing;

namespace Garderio.PrinterSDK
{
   internal struct PrintJobTextElement
   {
      public string text;
      public int x;
      public int y;
      public int iFace;
      public string font;
      public int style;
      public int size;
      public int color;
  }

   internal struct PrintJobMagElement
   {
      public string text;
      public int trackNumber;
   }

   internal struct PrintJobImageElement
   {
      public Image pPicture;
      public int x;
      public int y;
      public int iFace;
   }

   /// <summary>
   /// Conversions between text and the byte values the printer takes.
   /// </summary>
   internal static class StringManipulation
   {
      /// <summary>
      /// Converts a string to an array of one byte per character (the low byte of each).
      /// </summary>
      /// <param name="strData">Text to convert</param>
      /// <returns>Array as long as the text</returns>
      public static byte[] StringToByteArray(string strData)
      {
         byte[] bData = new byte[strData.Length];
         for (int i = 0; i < strData.Length; i++)
         {
            bData[i] = (byte)strData[i];
         }
         return bData;
      }
   }
}
