/*
 * Wraps one parsed entry line and exposes its name, its note and a type icon path for display.
 */
using System.IO;

namespace wpf_basic_menu
{
  class ListBoxElement
  {
    // struktura [0]nazev, [1]type(soubor/cil), [2]file/LimitationPath, [3]target, [4]note
    public string[] line;

    public override string ToString()
    {
      return line[0];
    }

    /// <summary>
    /// This setter and the ones below ignore the value, so the text changes only through line.
    /// </summary>
    public string Nazev
    {
      get
      {
        return line[0];
      }
      set
      {

      }
    }

    public string Poznamka
    {
      get
      {
        return line[4];
      }
      set
      {

      }
    }

    public string Picture_path
    {
      get
      {
        // Example: line[1] "soubor" matches TYPE_DIRECTORY and gives the soubor icon, and "cíl"
        // gives the cíl icon; anything else falls through to the unknown icon.
        if (GlobConst.TYPE_DIRECTORY == line[1])
        {
          return Path.Combine(GlobConst.BASE_PATH, GlobConst.TYPE_SOUBOR_PICTURE_PATH);
        }
        else if (GlobConst.TYPE_FILE == line[1])
        {
          return Path.Combine(GlobConst.BASE_PATH, GlobConst.TYPE_CIL_PICTURE_PATH);
        }

        return Path.Combine(GlobConst.BASE_PATH, GlobConst.TYPE_UNKNOWN_PICTURE_PATH);
      }
      set
      {

      }
    }
  }
}
