/*
 * Shape-recognition ink panel. After each collected stroke, it passes all strokes on mInk to
 * RecognizationService.RecognizeGhapical and stores the returned string in RecognizeGraphicalStr.
 * When that string is non-empty, it raises RecognizeCompletedHandler with it. Exceptions from
 * recognition are written to the console and not passed on.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Ink = System.Windows.Ink;
using System.Windows.Ink;
using WriteBoard.Common.Utility;
using WriteBoard.Recognization;
using Point = System.Windows.Point;
using Image = System.Drawing.Image;

namespace WriteBoard.Controls.UserControls
{
    /// <summary>
    /// Interaction logic for GhapicalRecongnition.xaml
    /// </summary>
    public partial class GhapicalRecongnition : UserControl
    {
        public GhapicalRecongnition()
        {
            InitializeComponent();
            mInk.DefaultDrawingAttributes.Color = WinBoardPara.PenLineColor;
            mInk.DefaultDrawingAttributes.Width = WinBoardPara.PenLineThickness;
            // Height is set equal to the width, so strokes have the same size in both directions.
            mInk.DefaultDrawingAttributes.Height = mInk.DefaultDrawingAttributes.Width;
        }

        public string RecognizeGraphicalStr = null;

        private DataReceivedEventHandler dataReceivedEventHandler;

        RecognizationService _recognizationService = new RecognizationService();

        public event EventHandler<string> RecognizeCompletedHandler;
        private void MInk_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            // With no strokes, recognition is not attempted and RecognizeGraphicalStr keeps its
            // previous value.
            if (mInk.Strokes.Count == 0)
                return;

            try
            {
                RecognizeGraphicalStr = _recognizationService.RecognizeGhapical(mInk.Strokes);
                if (!string.IsNullOrEmpty(this.RecognizeGraphicalStr))
                    RecognizeCompletedHandler?.Invoke(this, this.RecognizeGraphicalStr);
            }
            catch (Exception ee)
            {
                Console.WriteLine(ee.Message);
            }

        }



    }
}
