// Stand-in for the few WPF types that the program's files without a screen name (GlobConst's
// brushes and colours, utils' MessageBox, Node's using lines). WPF can't load on Linux, so the
// tests compile this file in its place; the program itself never compiles it.
using System;

namespace System.Windows
{
    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
        }
    }
}

namespace System.Windows.Controls { }

namespace System.Windows.Threading { }

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color Red => Color.FromArgb(255, 255, 0, 0);
        public static Color LightYellow => Color.FromArgb(255, 255, 255, 224);
        public static Color LightGray => Color.FromArgb(255, 211, 211, 211);
        public static Color LightGreen => Color.FromArgb(255, 144, 238, 144);
        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);
        public static Color White => Color.FromArgb(255, 255, 255, 255);
        public static Color Black => Color.FromArgb(255, 0, 0, 0);
    }

    public class SolidColorBrush
    {
        public Color Color;

        public SolidColorBrush(Color color)
        {
            Color = color;
        }
    }

    public static class ColorConverter
    {
        // "#RRGGBB" to an opaque colour.
        public static object ConvertFromString(string value)
        {
            uint rgb = Convert.ToUInt32(value.Substring(1), 16);
            return Color.FromArgb(255, (byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);
        }
    }
}
