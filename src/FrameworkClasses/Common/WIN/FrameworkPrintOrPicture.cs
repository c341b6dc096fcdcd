using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;


namespace FrameworkClasses.Common.WIN
{
  #region class FrameworkPrintOrPicture -------------------------------------------------------------------------------
  /// <summary>
  /// Získání obrázku prvku UI 
  /// </summary>
  public class FrameworkPrintOrPicture
  {

    #region Start funkce

    // zapamatování poslední použité složky pro případ uložit jako
    public static string LastDir = string.Empty;

    /// <summary>
    /// Uloží obraz prvku do souboru (Png) nebo do schránky.
    /// Velikost výstupního obrázku se upravuje pomocí LayoutTransform (ScaleTransform).
    /// </summary>
    /// <param name="param"></param>
    /// <param name="element"></param>
    /// <param name="fileName"></param>
    public static void ElementToImage(EnumTarget param, FrameworkElement element, string fileName = null)
    {

      // uloz do souboru
      if ((param & FrameworkPrintOrPicture.EnumTarget.ToMask) == FrameworkPrintOrPicture.EnumTarget.ToFile)
      {
        // A blank or missing name falls back to a default suggestion, so the dialog never opens
        // with an empty file name.
        if (string.IsNullOrWhiteSpace(fileName))
          fileName = "Obrazek";

        // parametry dialogu pro uložení souboru
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.FileName = fileName;


        // zjistím současnou velikost
        int puvodni_sirka = (int)element.ActualWidth;
        int puvodni_vyska = (int)element.ActualHeight;

        // možnosti ukládání souboru
        StringBuilder buf = new StringBuilder();

        double DeltaSirka = 1;  // převod, tak, aby odpovídal výsledné šířce

        // Filter entries come in label/pattern pairs split by '|', so each size option adds two
        // segments; FilterIndex in the switch below counts these pairs from 1.
        buf.Append("Format 'Png' (velikost: ").Append((int)element.ActualWidth).Append("x").Append((int)element.ActualHeight).Append(" bodu, prima kopie obrazovky / zobrazeni)|*.png");

        // The scale maps the current width to 800 px, and the height is scaled by the same factor
        // to keep the aspect ratio; e.g. 1600x900 gives 0.5 and 800x450. A zero ActualWidth makes
        // this factor infinite.
        DeltaSirka = 800 / element.ActualWidth;
        buf.Append("|Format 'Png' (velikost: ").Append("800").Append("x").Append((int)(element.ActualHeight * DeltaSirka)).Append(" bodu)|*.png");

        DeltaSirka = 640 / element.ActualWidth;
        buf.Append("|Format 'Png' (velikost: ").Append("640").Append("x").Append((int)(element.ActualHeight * DeltaSirka)).Append(" bodu)|*.png");

        DeltaSirka = 320 / element.ActualWidth;
        buf.Append("|Format 'Png' (velikost: ").Append("320").Append("x").Append((int)(element.ActualHeight * DeltaSirka)).Append(" bodu)|*.png");


        saveFileDialog.Filter = buf.ToString();
        saveFileDialog.AddExtension = true;
        saveFileDialog.InitialDirectory = LastDir;
        // FilterIndex is 1-based, so 0 here still ends up on the first (unscaled) entry.
        saveFileDialog.FilterIndex = 0;

        Nullable<bool> result = saveFileDialog.ShowDialog();
        if (result == false)
          return;

        // Remembered so the next save dialog opens in the same folder.
        LastDir = Path.GetDirectoryName(saveFileDialog.FileName);

        // uložení obrazu - použiji enkodér Png
        var png = new PngBitmapEncoder();

        // Reset to 1 because the variable still holds the 320 px factor from building the filter
        // text; FilterIndex 1 (original size) has no case in the switch.
        DeltaSirka = 1;

        // zvolil uživatel jinou velikost než 100%?
        switch (saveFileDialog.FilterIndex)
        {
          case 2:
            DeltaSirka = 800 / element.ActualWidth;
            break;
          case 3:
            DeltaSirka = 640 / element.ActualWidth;
            break;
          case 4:
            DeltaSirka = 320 / element.ActualWidth;
            break;
        }


        // scaleTransform pro prvek atualizace vykreslení 
        var oldTransform = element.LayoutTransform;
        // The scale goes through LayoutTransform rather than RenderTransform, so layout measures
        // the element at its scaled size and the bitmap below captures the whole scaled element.
        element.LayoutTransform = new ScaleTransform(DeltaSirka, DeltaSirka);
        var oldHorizontalAlignment = element.HorizontalAlignment;
        var oldVerticalAlignment = element.VerticalAlignment;


        // vytvořím obrázky
        element.HorizontalAlignment = HorizontalAlignment.Left;
        // Left/Top alignment pins the element to its layout slot's origin, so the render starts at
        // (0,0) and is not offset by centring or stretching.
        element.VerticalAlignment = VerticalAlignment.Top;

        // The transform and alignment only apply after a layout pass; without it the render would
        // use the old size.
        element.UpdateLayout();

        // The bitmap size is the pre-scale size times the factor, at 96 DPI so that one
        // device-independent unit equals one pixel.
        var bitmap = new RenderTargetBitmap((int)(puvodni_sirka * DeltaSirka), (int)(puvodni_vyska * DeltaSirka), 96, 96, PixelFormats.Default);
        bitmap.Render(element);

        png.Frames.Add(BitmapFrame.Create(bitmap));



        try
        {
          // uložení do souboru
          using (var stream = File.Open(saveFileDialog.FileName, FileMode.Create))
          {
            png.Save(stream);
          }
        }
        finally
        {
          // vracím nastavení
          element.LayoutTransform = oldTransform;
          // Restores the on-screen look, also when saving throws.
          element.HorizontalAlignment = oldHorizontalAlignment;
          element.VerticalAlignment = oldVerticalAlignment;
          element.UpdateLayout();
        }
      }  // konec uložení do souboru




      // uložit do schránky
      if ((param & FrameworkPrintOrPicture.EnumTarget.ToMask) == FrameworkPrintOrPicture.EnumTarget.ToClipboard)
      {

        // zjistím současnou velikost
        int puvodni_sirka = (int)element.ActualWidth;
        int puvodni_vyska = (int)element.ActualHeight;

        // Clipboard output is always at the element's actual size, with no scaling option.
        var bitmap = new RenderTargetBitmap(puvodni_sirka, puvodni_vyska, 96, 96, PixelFormats.Default);
        bitmap.Render(element);

        // ukládat do schránky jako obrázek ?
        if ((param & FrameworkPrintOrPicture.EnumTarget.AsImage) == FrameworkPrintOrPicture.EnumTarget.AsImage)
        {
          System.Windows.Clipboard.SetImage(bitmap);
        }
        // ukládat jako Png soubor ?
        else if ((param & FrameworkPrintOrPicture.EnumTarget.AsFilePng) == FrameworkPrintOrPicture.EnumTarget.AsFilePng)
        {
          // uložení obrazu - použiji enkodér Png
          var png = new PngBitmapEncoder();
          png.Frames.Add(BitmapFrame.Create(bitmap));

          // uložení do souboru
          using (var stream = File.Open(fileName, FileMode.Create))
          {
            png.Save(stream);
          }
        }
        else
          return;
      }  // konec uložit do schranky
    }
    #endregion

    #region ---------------------------------- Definice ----------------------------------

    // Cíl pro uložení obrázku 
    public enum EnumTarget : uint
    {
      // Nibble 1 = kam obrázek uložit
      ToFile = 1,
      /// <summary>
      /// Low byte (ToMask) selects the destination; ToFile and ToClipboard are compared as whole
      /// values within it, not as separate bits.
      /// </summary>
      ToClipboard = 2,
      ToMask = 255,

      // Nibble 2 = jak uložit obrázek
      AsImage = 256,
      AsFilePng = 512
    }
    #endregion  

  }
  #endregion
}
