/*
 * Draws a file as an icon tile: one character in the RalnebexInkCanvas.RalnebexFontFly typeface,
 * with the file's display name under it. The constructor picks that character and a blue pen color
 * from the icon type. It also derives the name from the path when none is given. Draw renders both
 * texts from those fields, and GetProperty copies the state out into a PropertyVisualFileIcon. The
 * hit-test, clip, size and rotation overrides change nothing, so the tile keeps its constructed
 * size and a geometry test never hits it.
 */
using System;
using System.Linq;
using System.Windows.Media;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class FileIconElement : BaseElement
    {
        public string FilePath;
        public GraphicalObj IconType;
        /// <summary>
        /// Set in the constructor; it stays null for any icon type other than the four handled
        /// cases, and Draw then falls back to an empty string.
        /// </summary>
        private readonly string img;
        public string IconName;

        public FileIconElement(double elewidth, double eleheight, string _path, GraphicalObj type, string _name)
        {
            FilePath = _path;
            IconType = type;
            Width = elewidth;
            Height = eleheight;
            IconName = _name;
            // An empty name falls back to the last backslash-separated segment of the path, so
            // "docs\\lesson.ppt" gives "lesson.ppt".
            if (IconName == "")
                IconName = FilePath.Split("\\".ToCharArray()).Last();
            switch (IconType)
            {
                case GraphicalObj.Gif:
                    img = "\uE612";
                    PenColor = Colors.Blue;
                    break;
                case GraphicalObj.Movie:
                    img = "\uE64F";
                    PenColor = Colors.Blue;
                    break;
                case GraphicalObj.Office:
                    img = "\uE611";
                    PenColor = Colors.Blue;
                    break;
                case GraphicalObj.Flash:
                    img = "\uE60F";
                    PenColor = Colors.Blue;
                    break;
            }
        }

        public override void Draw(DrawingContext dc)
        {
            dc.DrawText(new FormattedText(img ?? string.Empty, System.Globalization.CultureInfo.CurrentCulture,
                    System.Windows.FlowDirection.LeftToRight,
                    new Typeface(RalnebexInkCanvas.RalnebexFontFly, System.Windows.FontStyles.Normal,
                        System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal),
                    40, new SolidColorBrush(PenColor)),
                new System.Windows.Point(0, 0));
            // The name is drawn at y = 40, directly under the size-40 character, and wraps to the
            // element Width with no trimming, so a long name runs onto more lines.
            dc.DrawText(
                new FormattedText(IconName, System.Globalization.CultureInfo.CurrentCulture,
                    System.Windows.FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"),
                    10, Brushes.Black)
                {
                    MaxTextWidth = Width,
                    Trimming = System.Windows.TextTrimming.None
                },
                new System.Windows.Point(0, 40));
        }

        public override PropertyVisualBase GetProperty()
        {
            // Clip is written as an empty string here, while the clip-bearing elements serialize
            // their PathGeometryClip.
            PropertyVisualFileIcon _p = new PropertyVisualFileIcon
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                Clip = "",
                Width = Width,
                Height = Height,
                FilePath = FilePath,
                IconType = IconType,
                TopMost = TopMost,
                ZIndex = Zindex,
                IconName = IconName
            };
            return _p;
        }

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
