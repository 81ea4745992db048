/*
 * Copies an image stream into an in-memory buffer when constructed, then builds a top-left aligned
 * Image control of the stored width and height whose bitmap is stretched to fill it.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.IO;

namespace System.Windows.Controls
{
    public class ImageSource
    {
        MemoryStream Source = new MemoryStream();
        private int Width;
        private int Height;

        public ImageSource(Stream InStream, int InWidth, int InHeight)
        {
            // Setting the length first makes GetBuffer return an array of at least that size for
            // Read to fill.
            Source.SetLength(InStream.Length);
            InStream.Read(Source.GetBuffer(), 0, (int)InStream.Length);
            Width = InWidth;
            Height = InHeight;
            // Rewinds so SetSource reads the image from its start.
            Source.Position = 0;
        }

        public Image CreateImage()
        {
            Image img = new Image();
            img.HorizontalAlignment = HorizontalAlignment.Left;
            img.VerticalAlignment = VerticalAlignment.Top;
            img.Width = Width;
            img.Height = Height;
            img.Stretch = Stretch.Fill;
            BitmapImage bmp = new BitmapImage();
            bmp.SetSource(Source);
            img.Source = bmp;
            return img;
        }
    }
}
