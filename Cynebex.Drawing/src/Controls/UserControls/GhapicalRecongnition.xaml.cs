/*
 * Runs shape recognition on the ink drawn in this control. After each collected stroke, every
 * stroke on the canvas is passed to RecognizationService.RecognizeGhapical. A non-empty result is
 * kept in RecognizeGraphicalStr and passed to RecognizeCompletedHandler subscribers, while
 * exceptions are only written to the console.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Cynebex.Drawing.Controls.PaintControls;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Recognization;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

namespace Cynebex.Drawing.Controls.UserControls
{
    /// <summary>
    /// GhapicalRecongnition.xaml 的交互逻辑
    /// </summary>
    public partial class GhapicalRecongnition : UserControl
    {
        /// <summary>
        /// 图形识别服务
        /// </summary>
        private RecognizationService _recognizationService = new RecognizationService();

        public string RecognizeGraphicalStr;       //图形识别后的结果
        private DataReceivedEventHandler dataReceivedEventHandler;

        public GhapicalRecongnition()
        {
            InitializeComponent();
            mInk.DefaultDrawingAttributes.Color = WinBoardPara.PenLineColor;
            mInk.DefaultDrawingAttributes.Width = WinBoardPara.PenLineThickness;
            // Height equals width, so the pen tip has the same size in both directions.
            mInk.DefaultDrawingAttributes.Height = mInk.DefaultDrawingAttributes.Width;
        }

        #region 识别图元

        /// <summary>
        /// 图形识别完成
        /// </summary>

        public event EventHandler<string> RecognizeCompletedHandler;

        private void MInk_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            if (mInk.Strokes.Count == 0) { return; }

            try
            {
                // The whole stroke set is recognized each time, not only the new stroke, so the
                // result reflects everything drawn so far.
                RecognizeGraphicalStr = _recognizationService.RecognizeGhapical(mInk.Strokes);
                // A null or empty result raises no event but still overwrites
                // RecognizeGraphicalStr.
                if (string.IsNullOrEmpty(RecognizeGraphicalStr)) { return; }

                RecognizeCompletedHandler?.Invoke(this, RecognizeGraphicalStr);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }
        #endregion
    }
}
