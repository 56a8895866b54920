using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WpfMath;

namespace Cynebex.Drawing.Common.Utility
{
    /// <summary>
    /// Formula rendering for FomuleElement and WinWriteBoard.AddFomule, through WpfMath.
    /// </summary>
    public static class GetMathImg
    {
        private static readonly TexFormulaParser parser = new TexFormulaParser();

        /// <summary>
        /// Parses LaTeX; null when it does not parse.
        /// </summary>
        public static TexFormula ParseFormula(string latex)
        {
            try
            {
                return parser.Parse(latex);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Renders a formula (MathML as the element keeps it, or LaTeX) in the given brush at the
        /// given scale. A formula that does not parse gives a 1x1 empty bitmap.
        /// </summary>
        public static BitmapSource GetBitMapFromStr(string str, Brush foreground, double scale)
        {
            var latex = str != null && str.TrimStart().StartsWith("<") ? XMLUtil.MathMlToLatex(str) : str;
            var formula = ParseFormula((latex ?? "").Replace("$", ""));
            if (formula == null)
                return BitmapSource.Create(1, 1, 96, 96, PixelFormats.Pbgra32, null, new byte[4], 4);
            return formula.GetRenderer(TexStyle.Display, scale).RenderToBitmap(0, 0, foreground);
        }
    }
}
