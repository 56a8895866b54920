/*
 * Shows a file shortcut on the board as a large glyph with the file's name below it. The
 * constructor fixes the path, type, size and label, and picks a glyph string and a blue PenColor
 * from IconType. Draw writes the glyph at the origin at size 40 and the name in 10-point black
 * text starting 40 units down. GetProperty copies the state into a PropertyVisualFileIcon and
 * always sends an empty clip string.
 */
using Cynebex.Drawing.Common;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 文件图标
    /// </summary>
    public class FileIconElement : BaseElement
    {
        /// <summary>
        /// Glyph text chosen by IconType in the constructor. It stays null for any type the switch
        /// does not handle, and Draw then writes an empty string in its place.
        /// </summary>
        private readonly string img;

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath;

        public GraphicalObj IconType;

        /// <summary>
        /// 文件名
        /// </summary>
        public string IconName;

        public FileIconElement(double elewidth, double eleheight, string _path, GraphicalObj type, string _name)
        {
            FilePath = _path;
            IconType = type;
            Width = elewidth;
            Height = eleheight;
            IconName = _name;
            // An empty name falls back to the last backslash-separated part of the path, so
            // dir\a.pptx gives a.pptx. A path with no backslash is used whole, and a null name
            // skips this step.
            if (IconName == "")
                IconName = this.FilePath.Split("\\".ToArray()).Last();
            // Only these four types set a glyph and PenColor. Any other type keeps img null and
            // the inherited PenColor.
            switch (IconType)
            {
                case GraphicalObj.Gif:
                    img = "\ue612";
                    this.PenColor = Colors.Blue;
                    break;
                case GraphicalObj.Movie:
                    img = "\ue64f";
                    this.PenColor = Colors.Blue;
                    break;
                case GraphicalObj.Office:
                    img = "\ue611";
                    this.PenColor = Colors.Blue;
                    break;
                case GraphicalObj.Flash:
                    img = "\ue60f";
                    this.PenColor = Colors.Blue;
                    break;
            }
        }

        public override void Draw(DrawingContext dc)
        {
            // The brush is built from PenColor on every draw, so a changed PenColor shows at the
            // next redraw.
            dc.DrawText(new FormattedText(img ?? string.Empty, CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, new Typeface(RalnebexInkCanvas.RalnebexFontFly,
                    FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), 40, new SolidColorBrush(PenColor)), new Point(0, 0));
            // The name starts at y 40, directly under the 40-unit glyph. MaxTextWidth makes it
            // wrap at Width, and with trimming off a long name grows downward instead of being
            // cut.
            dc.DrawText(new FormattedText(IconName, CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 10, Brushes.Black)
            { MaxTextWidth = Width, Trimming = TextTrimming.None }, new Point(0, 40));
        }

        public override PropertyVisualBase GetProperty()
        {
            return new PropertyVisualFileIcon()
            {
                ID = this.Id,
                IsLocked = this.IsLocked,
                Selected = this.IsSelected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                DrawingvisualTransformMatrix = this.DrawingVisualTranForm.Matrix,
                Clip = "",
                Width = this.Width,
                Height = this.Height,
                FilePath = this.FilePath,
                IconType = this.IconType,
                TopMost = this.TopMost,
                ZIndex = this.Zindex,
                IconName = IconName
            };
        }
        /// <summary>
        /// Reports no hit for any geometry, whatever its position.
        /// </summary>
        public override bool HitTest(Geometry geometry)
        {
            return false;
        }

        public override bool SetClip(Geometry geometry)
        {
            return true;
        }
        public override void SetSize(double newWidth, double newHeight)
        {

        }

        public override void SetRotateTranform(double angle)
        {
        }
    }
}
