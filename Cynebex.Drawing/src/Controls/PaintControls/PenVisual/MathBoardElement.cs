/*
 * Draws a fixed 140×170 card: an image in the top 140×140 square and a blue 30-pixel band with the
 * white title text below it. Draw decodes the image from the Img bytes again on every call.
 * GetProperty saves only the bytes, the text fields, the position, the id and the z-order, because
 * the size is fixed in the constructor.
 */
namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    using Cynebex.Drawing.Common;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public class MathBoardElement : BaseElement
    {
        /// <summary>
        /// Encoded image bytes. They are wrapped in a new MemoryStream on each Draw, so they must
        /// be a decodable image and not null.
        /// </summary>
        public byte[] Img;
        public string Url;
        public string Tittle;
        public MathBoardElement()
        {
            // These values match the rectangles drawn in Draw: 140 pixels of image plus a 30-pixel
            // title band gives 170.
            this.Width = 140;
            this.Height = 170;
        }

        public override void Draw(DrawingContext dc)
        {
            BitmapImage bi3 = new BitmapImage();
            bi3.BeginInit();
            bi3.CacheOption = BitmapCacheOption.Default;
            bi3.CreateOptions = BitmapCreateOptions.None;
            bi3.StreamSource = new System.IO.MemoryStream(this.Img);
            // With both decode sizes set, the image is decoded to 138×138 whatever its aspect
            // ratio, then stretched into the 140×140 square.
            bi3.DecodePixelWidth = 138;
            bi3.DecodePixelHeight = 138;
            bi3.EndInit();
            // Freezing makes the bitmap unmodifiable before it is drawn.
            bi3.Freeze();
            ImageSource bitStream = bi3 as ImageSource;
            // White background with a 1-pixel blue border around the whole card.
            dc.DrawRectangle(Brushes.White, new Pen(new SolidColorBrush(Color.FromRgb(72, 127, 246)), 1), new Rect(0, 0, 140, 170));
            dc.DrawImage(bitStream, new Rect(0, 0, 140, 140));
            dc.DrawRectangle(new SolidColorBrush(Color.FromRgb(72, 127, 246)), null, new Rect(0, 140, 140, 30));
            // The title is drawn in 10-point type and wraps at 130 pixels. Trimming is off, so a
            // long title wraps onto more lines, which can run past the 30-pixel band.
            FormattedText text = new FormattedText(Tittle, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 10, new SolidColorBrush(Color.FromRgb(255, 255, 255)))
            {
                MaxTextWidth = 130,
                Trimming = TextTrimming.None,
                TextAlignment = TextAlignment.Justify
            };

            // Centres the text in the band. A 60×13 title gives x = (140−60)/2 = 40 and y = 140 +
            // (30−13)/2 = 148.5.
            dc.DrawText(text, new Point((140 - text.Width) / 2, 140 + (30 - text.Height) / 2));
            bitStream = null;
        }

        public override PropertyVisualBase GetProperty()
        {
            // Width and Height are not saved, because the constructor always sets them back to
            // 140×170.
            return new PropertyVisualMathBoard()
            {
                Img = Img,
                MoveX = MoveX,
                MoveY = MoveY,
                Url = Url,
                Tittle = Tittle,
                ID = Id,
                ZIndex = Zindex
            };
        }
    }
}
