// Stand-in for Silverlight for Windows Phone's media, imaging and shapes (System.Windows.Media,
// System.Windows.Media.Imaging, System.Windows.Shapes): values only, nothing is drawn.
using System.IO;

namespace System.Windows.Media
{
    public record struct Color(byte A, byte R, byte G, byte B);

    public static class Colors
    {
        public static Color Black { get { return new Color(255, 0, 0, 0); } }
        public static Color Green { get { return new Color(255, 0, 128, 0); } }
        public static Color Red { get { return new Color(255, 255, 0, 0); } }
        public static Color Transparent { get { return new Color(0, 255, 255, 255); } }
        public static Color White { get { return new Color(255, 255, 255, 255); } }
    }

    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class FontFamily
    {
        /// <summary>
        /// The family name is dropped, unlike Silverlight, whose FontFamily keeps it in Source.
        /// </summary>
        public FontFamily(string familyName)
        {
        }
    }

    public class Geometry
    {
    }

    public class RectangleGeometry : Geometry
    {
        public Rect Rect { get; set; }
    }

    public class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource
    {
        /// <summary>
        /// Reads the image through; nothing is drawn, so nothing decodes or keeps it.
        /// </summary>
        public void SetSource(Stream streamSource)
        {
            streamSource.CopyTo(Stream.Null);
        }
    }

    public class BitmapImage : BitmapSource
    {
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public System.Windows.Media.Brush Fill { get; set; }
    }

    public class Ellipse : Shape
    {
    }

    public class Path : Shape
    {
    }
}
