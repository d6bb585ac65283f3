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


}
