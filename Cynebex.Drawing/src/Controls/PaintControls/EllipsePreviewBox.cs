/*
 * Draws one ellipse that fills the control, to show a chosen colour. Changing either brush
 * re-renders the control, and only the left border thickness sets the outline width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls
{
    /// <summary>
    /// A small ellipse that previews a colour (Cynebex.Resource's text colour button): filled with
    /// FillBrush and outlined with StrokeBrush at the left border thickness.
    /// </summary>
    public class EllipsePreviewBox : Control
    {
        public static readonly DependencyProperty FillBrushProperty = DependencyProperty.Register("FillBrush", typeof(Brush), typeof(EllipsePreviewBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty StrokeBrushProperty = DependencyProperty.Register("StrokeBrush", typeof(Brush), typeof(EllipsePreviewBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush FillBrush
        {
            get { return (Brush)GetValue(FillBrushProperty); }
            set { SetValue(FillBrushProperty, value); }
        }

        public Brush StrokeBrush
        {
            get { return (Brush)GetValue(StrokeBrushProperty); }
            set { SetValue(StrokeBrushProperty, value); }
        }

        protected override void OnRender(DrawingContext dc)
        {
            double t = BorderThickness.Left;
            // A pen is centred on the ellipse edge, so taking half the thickness off each radius
            // keeps the outline inside the control. For a 20×20 control with thickness 2 the radii
            // are 9 and the stroke reaches 10 from the centre. Math.Max keeps a radius at 0 when
            // the control is thinner than the pen.
            double rx = Math.Max(0, (ActualWidth - t) / 2);
            double ry = Math.Max(0, (ActualHeight - t) / 2);
            // A null StrokeBrush draws the fill only.
            dc.DrawEllipse(FillBrush, StrokeBrush == null ? null : new Pen(StrokeBrush, t), new Point(ActualWidth / 2, ActualHeight / 2), rx, ry);
        }
    }
}
