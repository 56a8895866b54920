/*
 * Handwriting input panel. Strokes drawn on the WPF ink canvas mInk are converted to integer
 * points and added to a Microsoft.Ink stroke set that a recognizer context watches. The context
 * recognizes in the background and reports ranked alternates. The handler stores these alternates
 * as a new list in recognizeResult, the DataContext, which raises a change notification for
 * bindings. Picking a candidate raises AddTxtHandler with its text, and Clear and Undo keep the
 * two stroke sets in step, stopping background recognition before editing the recognizer's
 * strokes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using WriteBoard.Common.CallbackEventArgs;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.Panels;
using WriteBoard.MouseClick;
using Microsoft.Ink;
using Application = System.Windows.Application;
using Color = System.Windows.Media.Color;
using Point = System.Drawing.Point;
using WriteBoard;


namespace WriteBoard.Controls.UserControls
{
    /// <summary>
    /// 手写识别输入面板
    /// </summary>
    public partial class CharacterRecognition
    {
        #region field
        RecognizerContext recognizectx;
        /// <summary>
        /// Carries the chosen candidate text to AddTxtHandler subscribers.
        /// </summary>
        public class TxtEventArgs : EventArgs
        {
            public string Txt;
            public TxtEventArgs(string str)
            {

                Txt = str;
            }
        }


        #endregion

        #region  constructor
        public CharacterRecognition()
        {
            InitializeComponent();
            DataContext = recognizeResult;
            Recognizers ink_Recognizers = new Recognizers();
            Recognizer ink_Recognizer = null;
            int lonfu = CultureInfo.CurrentCulture.LCID;
            //错误
            if (lonfu == 8192)
                lonfu = CultureInfo.CreateSpecificCulture("fr-FR").LCID;

            // The default recognizer is tried first; if that call throws, the recognizer for the
            // en-US culture ID is requested instead.
            try
            {
                ink_Recognizer = ink_Recognizers.GetDefaultRecognizer();
            }
            catch (Exception ex)
            {
                lonfu = CultureInfo.CreateSpecificCulture("en-US").LCID;
                ink_Recognizer = ink_Recognizers.GetDefaultRecognizer(lonfu);
            }
            recognizectx = ink_Recognizer.CreateRecognizerContext();
            recognizectx.RecognitionWithAlternates += rct_RecognitionWithAlternates;
            // The context works on the ink object's stroke collection, so strokes added through
            // recognizectx.Strokes are the ones recognized.
            recognizectx.Strokes = ink.Strokes;

        }

        private void rct_RecognitionWithAlternates(object sender, RecognizerContextRecognitionWithAlternatesEventArgs e)
        {
            // Only error-free results replace the candidates; any other status leaves the previous
            // list in place.
            if (e.RecognitionStatus == RecognitionStatus.NoError)
            {
                RecognitionAlternates lRecoAlts = e.Result.GetAlternatesFromSelection();
                List<string> rslts = new List<string>();


                foreach (RecognitionAlternate recoAlt in lRecoAlts)
                {
                    rslts.Add(recoAlt.ToString());
                }
                // A new list is assigned rather than the old one being changed, because only the
                // setter raises PropertyChanged.
                recognizeResult.result = rslts;
            }
        }

        #endregion

        #region  event
        public event EventHandler AddTxtHandler;
        #endregion

        private  Microsoft.Ink.Ink ink = new Microsoft.Ink.Ink();
        RecognizeResult recognizeResult = new RecognizeResult();

        /// <summary>
        /// The int casts drop the fraction of each coordinate; for example, (12.7, 3.2) becomes
        /// (12, 3).
        /// </summary>
        private  Point[] GetStrokePoints(System.Windows.Ink.Stroke stroke)
        {
            Point[] points = new Point[stroke.StylusPoints.Count];
            int ponitCount = 0;

            foreach (StylusPoint point in stroke.StylusPoints)
            {
                points[ponitCount].X = (int)point.X;
                points[ponitCount].Y = (int)point.Y;
                ponitCount++;
            }
            return points;
        }

        public class RecognizeResult : INotifyPropertyChanged
        {

            public RecognizeResult()
            {
                // Starts with ten empty entries, so ten candidates exist before any recognition
                // has run.
                for (int i = 0; i < 10; i++)
                    _ruslt.Add("");
            }
            private List<string> _ruslt = new List<string>();
            public List<string> result
            {
                get { return _ruslt; }
                set
                {
                    _ruslt = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("result"));
                    }
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }



        #region eventHandle


        private void MInk_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            GridCmd.Visibility = Visibility.Visible;
            var point = mInk.Strokes.Last().StylusPoints.Last();
            // Places the candidate panel 20 px right of and below the last stylus point, then
            // keeps a 400-wide box inside the control. Example: with ActualWidth 1000 and a last X
            // of 900, pointX is 920, 1000-920-400 is negative, so pointX becomes 600 and the right
            // margin 0.
            var pointX = point.X + 20;
            var pointY = point.Y + 20;
            if (ActualWidth - pointX - 400 < 0)
                pointX = ActualWidth - 400;
            GridCmd.Margin = new Thickness(pointX, pointY, ActualWidth - pointX - 400, 0);

            // Background recognition is stopped before the stroke set changes, then restarted over
            // all strokes including the new one.
            recognizectx.StopBackgroundRecognition();
            recognizectx.Strokes.Add(ink.CreateStroke(GetStrokePoints(mInk.Strokes.Last())));
            recognizectx.BackgroundRecognizeWithAlternates(0);

            mInk.Strokes.Distinct();

        }



        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            mInk.DefaultDrawingAttributes.FitToCurve = true;
            mInk.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;
            mInk.DefaultDrawingAttributes.Width = WinBoardPara.PenLineThickness;
            mInk.DefaultDrawingAttributes.Height = WinBoardPara.PenLineThickness;
            mInk.DefaultDrawingAttributes.Color = Color.FromRgb((byte)
                                                    AppConfigHelper.curCfg.DefaultFontColorRed,
                                                    (byte)AppConfigHelper.curCfg.DefaultFontColorGreen,
                                                    (byte)AppConfigHelper.curCfg.DefaultFontColorBlue);

        }

        //点击某个选字符
        private void SelectCharactorButtonOnClick(object sender, RoutedEventArgs e)
        {
            CustomControls.CustomButton2 btn = sender as CustomControls.CustomButton2;
            string str = btn.Text;
            // Both stroke sets are cleared only for a non-null text, but the event is raised in
            // every case, with a null sender.
            if (str != null)
            {
                mInk.Strokes.Clear();
                recognizectx.Strokes.Clear();
            }

            AddTxtHandler?.Invoke(null, new TxtEventArgs(str));

            GridCmd.Visibility = Visibility.Hidden;
        }

        private void MInk_TouchDown(object sender, TouchEventArgs e)
        {
            GridCmd.Visibility = Visibility.Hidden;
        }

        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            mInk.Strokes.Clear();
            // Background recognition is stopped before its strokes are cleared, so it does not run
            // on a collection that is being emptied.
            recognizectx.StopBackgroundRecognition();
            recognizectx.Strokes.Clear();
            GridCmd.Visibility = Visibility.Hidden;
        }

        private void BtnUdo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (mInk.Strokes.Count > 0)
                {
                    // The last stroke is removed from each set; this relies on both sets having
                    // gained their strokes in the same order.
                    mInk.Strokes.RemoveAt(mInk.Strokes.Count - 1);
                    recognizectx.StopBackgroundRecognition();
                    recognizectx.Strokes.RemoveAt(recognizectx.Strokes.Count - 1);
                    recognizectx.BackgroundRecognizeWithAlternates(0);
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
    }
}
