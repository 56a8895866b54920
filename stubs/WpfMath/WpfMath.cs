// Stand-in for WpfMath (the LaTeX formula renderer for WPF), which no NuGet source here serves.
// Only what the board calls: parse a formula, get a renderer at a style and scale, read its size and
// draw it to a bitmap. It is no TeX engine: it lays the formula source out as one line of text in a
// math font, at the scale as the font size, so a formula is shown and sized, not typeset.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WpfMath
{
    public enum TexStyle
    {
        Display
    }

    public class TexParseException : Exception
    {
        public TexParseException(string message) : base(message) { }
    }

    public class TexFormulaParser
    {
        /// <summary>Throws TexParseException on empty input or unbalanced braces.</summary>
        public TexFormula Parse(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                throw new TexParseException("Empty formula.");
            int depth = 0;
            foreach (char c in value)
            {
                if (c == '{') depth++;
                else if (c == '}' && --depth < 0) break;
            }
            if (depth != 0)
                throw new TexParseException("Unbalanced braces.");
            return new TexFormula(value);
        }
    }

    public class TexFormula
    {
        public TexFormula(string source) { Source = source; }
        public string Source { get; }

        public TexRenderer GetRenderer(TexStyle style, double scale)
        {
            return new TexRenderer(this, scale);
        }
    }

    public class TexRenderer
    {
        private readonly TexFormula formula;
        private readonly double size;

        internal TexRenderer(TexFormula formula, double size)
        {
            this.formula = formula;
            this.size = size;
            var text = Format(Brushes.Black);
            RenderSize = new Size(text.WidthIncludingTrailingWhitespace, text.Height);
        }

        public Size RenderSize { get; }

        public BitmapSource RenderToBitmap(double x, double y, Brush foreground)
        {
            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
                dc.DrawText(Format(foreground), new Point(x, y));
            var bitmap = new RenderTargetBitmap(Math.Max(1, (int)Math.Ceiling(RenderSize.Width + x)), Math.Max(1, (int)Math.Ceiling(RenderSize.Height + y)), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            bitmap.Freeze();
            return bitmap;
        }

        private FormattedText Format(Brush foreground)
        {
            return new FormattedText(formula.Source, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                new Typeface("Cambria Math"), size, foreground, 1.0);
        }
    }
}
