/*
 * Draws a fixed 190×151 tile. A JPEG whose file name comes from Url is loaded from the Img folder
 * under the application's base directory and drawn inset at the top. A 1-pixel green border
 * surrounds the tile, and Url appears as a centred caption beneath the image. The file is read
 * from disk on every Draw, and GetProperty saves only the Url, the position, the id and the layer
 * flags.
 */
namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    using Cynebex.Drawing.Common;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public class NoBookElement : BaseElement
    {
        /// <summary>
        /// Url serves both as the file name stem and as the caption text.
        /// </summary>
        public string Url;
        public NoBookElement()
        {
            this.Width = 190;
            this.Height = 151;

        }

        public override void Draw(DrawingContext dc)
        {
            BitmapImage bi3 = new BitmapImage();
            bi3.BeginInit();
            bi3.CacheOption = BitmapCacheOption.Default;
            bi3.CreateOptions = BitmapCreateOptions.None;
            // For Url "abc" the path is the base directory followed by Img\abc.jpg. ReadAllBytes
            // throws if that file is missing, so Draw fails for a Url with no matching image.
            bi3.StreamSource = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(System.AppDomain.CurrentDomain.BaseDirectory + "Img\\" + Url + ".jpg"));

            // The decode size equals the target rectangle, so the image fills 182×121 exactly,
            // starting 4 pixels from the left and 5 from the top.
            bi3.DecodePixelWidth = 182;
            bi3.DecodePixelHeight = 121;
            bi3.EndInit();
            bi3.Freeze();
            ImageSource bitStream = bi3 as ImageSource;
            dc.DrawImage(bitStream, new Rect(4, 5, 182, 121));
            // The border is drawn after the image, so it stays on top along the tile's edge.
            dc.DrawRectangle(null, new Pen()
            {
                Thickness = 1,
                Brush = new SolidColorBrush(Color.FromRgb(201, 230, 195))
            }, new Rect(0, 0, 190, 151));
            // The caption starts at y 131, 5 pixels below the image's bottom edge at 126. It is
            // centred in the same 182-pixel column as the image.
            dc.DrawText(new FormattedText(Url, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 10, new SolidColorBrush(Color.FromRgb(102, 102, 102)))
            {
                MaxTextWidth = 182,
                Trimming = TextTrimming.CharacterEllipsis,
                TextAlignment = TextAlignment.Center
            }, new Point(4, 131));
            bitStream = null;
        }

        public override PropertyVisualBase GetProperty()
        {
            // Width and Height are not saved, because the constructor fixes them at 190×151.
            return new PropertyVisualNoBook
            {
                ID = this.Id,
                Url = Url,
                MoveX = MoveX,
                MoveY = MoveY,
                TopMost = TopMost,
                ZIndex = this.Zindex
            };
        }
    }
}
