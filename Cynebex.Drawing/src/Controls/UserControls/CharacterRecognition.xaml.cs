/*
 * Lets the user write on an ink canvas and offers recognized text candidates to pick from. Each
 * finished stroke is converted to integer points and added as a Microsoft.Ink stroke to the
 * recognizer context, and background recognition restarts over all strokes. Results arrive in
 * rct_RecognitionWithAlternates, which replaces the bound list in recognizeResult so the candidate
 * panel updates. Choosing a candidate raises AddTxtHandler with its text and clears both stroke
 * sets. mInk.Strokes and recognizectx.Strokes are kept in step one to one, which undo relies on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;
using Cynebex.Drawing.Controls.CustomControls;
using System.Drawing;
using Microsoft.Ink;
using DrawingColor = System.Drawing.Color;
using InkingColor = System.Windows.Media.Color;

namespace Cynebex.Drawing.Controls.UserControls
{
    /// <summary>
    /// CharacterRecognition.xaml 的交互逻辑
    /// </summary>
    public partial class CharacterRecognition : UserControl
    {
        /// <summary>
        /// Set as the DataContext, so replacing its list refreshes whatever binds to it.
        /// </summary>
        private RecognizeResult recognizeResult = new RecognizeResult();
        //识别引擎
        private Microsoft.Ink.RecognizerContext recognizectx;
        
        //手写笔迹
        private Microsoft.Ink.Ink ink = new Microsoft.Ink.Ink();       
       
        
        public CharacterRecognition()
        {
            InitializeComponent();
            this.DataContext = recognizeResult;
            //实例化识别器
            Microsoft.Ink.Recognizers recognizers = new Microsoft.Ink.Recognizers();
            Microsoft.Ink.Recognizer recognizer = null;
            int localDefaultLang = CultureInfo.CurrentCulture.LCID;
            //解决不能识别“,”逗号问题
            if (localDefaultLang == 0x2000)//0x2000表示zh-Hans-CN，并且“,”是英文符号，fr-FR是法国市场中文的符号，因此识别的是“，”。
            {
                localDefaultLang = CultureInfo.CreateSpecificCulture("fr-FR").LCID;
            }
            // If getting the default recognizer throws, the en-US recognizer is used instead; a
            // failure there escapes the constructor.
            try
            {
                recognizer = recognizers.GetDefaultRecognizer();
            }
            catch (Exception)
            {
                localDefaultLang = CultureInfo.CreateSpecificCulture("en-US").LCID;
                recognizer = recognizers.GetDefaultRecognizer(localDefaultLang);
            }
            //创建识别器上下文和事件关联
            recognizectx = recognizer.CreateRecognizerContext();
            recognizectx.RecognitionWithAlternates += new RecognizerContextRecognitionWithAlternatesEventHandler(rct_RecognitionWithAlternates);
            // The context works on a stroke collection taken from ink, and new strokes are created
            // through ink.
            recognizectx.Strokes = ink.Strokes;
        }
        
        /// <summary>
        /// 识别事件的实现
        /// </summary>
        private void rct_RecognitionWithAlternates(object sender, RecognizerContextRecognitionWithAlternatesEventArgs e)
        {
            // Only a successful recognition changes the list; otherwise the previous candidates
            // stay.
            if (e.RecognitionStatus==RecognitionStatus.NoError)
            {
                RecognitionAlternates alts = e.Result.GetAlternatesFromSelection();
                List<string> rrs = new List<string>();                
                foreach (var t in alts)
                {
                    //取出候选项中的内容
                    rrs.Add(t.ToString());
                }
                // Assigning a new list, rather than filling the old one, raises PropertyChanged so
                // bindings read it again.
                recognizeResult.result = rrs;
            }
        }

        public event System.EventHandler AddTxtHandler;

        #region 识别图元

        /// <summary>
        /// 将笔迹的点转换为识别器所需的点
        /// </summary>
        private System.Drawing.Point[] GetStrokePoints(System.Windows.Ink.Stroke stroke)
        {            
            // The cast truncates toward zero, so a stylus point at (12.7, 5.2) becomes (12, 5).
            // The array has one slot per stylus point, in the same order.
            System.Drawing.Point[] dPoints = new System.Drawing.Point[stroke.StylusPoints.Count];
            int j = 0;
            foreach (StylusPoint stylusPoint in stroke.StylusPoints)
            {
                dPoints[j].X = (int)stylusPoint.X;
                dPoints[j].Y = (int)stylusPoint.Y;
                j++;
            }
            return dPoints;
        }

        private void MInk_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {

            GridCmd.Visibility = Visibility.Visible;

            // The last stroke on the canvas is taken as the new one, and its last stylus point as
            // where the pen lifted.
            var endPoint = mInk.Strokes.Last().StylusPoints.Last();

            // The panel is treated as 400 wide and placed 20 right of and below the pen lift, then
            // pulled left if it would cross the right edge. With ActualWidth 1000 and a lift at X
            // 700, left would be 720 and overflow by 120, so it becomes 600 with a right margin of
            // 0.
            double margin_left = endPoint.X+20;
            double margin_top= endPoint.Y+20;

            if (this.ActualWidth - margin_left - 400 < 0) { margin_left = this.ActualWidth - 400; }
            

            GridCmd.Margin = new Thickness(margin_left, margin_top, this.ActualWidth - margin_left - 400, 0);

            // Running recognition is stopped before the stroke set changes, then restarted so the
            // new result covers every stroke written so far.
            recognizectx.StopBackgroundRecognition();
            
            recognizectx.Strokes.Add(ink.CreateStroke(GetStrokePoints(mInk.Strokes.Last())));
            recognizectx.BackgroundRecognizeWithAlternates(0);
        }

        //初始化笔迹参数
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // FitToCurve smooths displayed strokes; thickness comes from WinBoardPara and colour
            // from the configured default font colour.
            mInk.DefaultDrawingAttributes.FitToCurve = true;
            //设置笔迹类型：
            mInk.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;
            //设置笔头粗细
            mInk.DefaultDrawingAttributes.Width = WinBoardPara.PenLineThickness;
            mInk.DefaultDrawingAttributes.Height = WinBoardPara.PenLineThickness;
            //设置笔迹颜色
            mInk.DefaultDrawingAttributes.Color = System.Windows.Media.Color.FromRgb(
                AppConfigHelper.curCfg.DefaultFontColorRed,
                AppConfigHelper.curCfg.DefaultFontColorGreen,
                AppConfigHelper.curCfg.DefaultFontColorBlue);
        }

        private void SelectCharactorButtonOnClick(object sender, RoutedEventArgs e)
        {
            var rec_txt = (sender as CustomButton2).Text;
            // Both stroke sets are cleared only when the button has text. The event is raised with
            // a null sender and the panel is hidden either way.
            if (rec_txt != null)
            {
                mInk.Strokes.Clear();
                recognizectx.Strokes.Clear();
            };
                        
            AddTxtHandler?.Invoke(null, new TxtEventArgs(rec_txt));

            GridCmd.Visibility = Visibility.Hidden;
        }
        private void MInk_TouchDown(object sender, TouchEventArgs e)
        {
            // Starting a new touch hides the candidates until the next stroke finishes.
            GridCmd.Visibility = Visibility.Hidden;
        }

        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            mInk.Strokes.Clear();
            // Recognition is stopped before the context's strokes are cleared.
            recognizectx.StopBackgroundRecognition();
            recognizectx.Strokes.Clear();
            GridCmd.Visibility = Visibility.Hidden;
        }

        private void BtnUdo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The last stroke is removed from both collections to keep them paired, and
                // recognition reruns on what remains. Any exception in these steps is swallowed,
                // and steps done before it stay done.
                if (mInk.Strokes.Count > 0)
                {
                    mInk.Strokes.RemoveAt(mInk.Strokes.Count - 1);
                    recognizectx.StopBackgroundRecognition();
                    recognizectx.Strokes.RemoveAt(recognizectx.Strokes.Count - 1);
                    recognizectx.BackgroundRecognizeWithAlternates(0);
                }
            }
            catch (Exception)
            {
            }
        }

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

        public class RecognizeResult : INotifyPropertyChanged
        {
            private List<string> _ruslt = new List<string>();
            /// <summary>
            /// Ten empty strings give bindings to indices 0 to 9 a value before the first
            /// recognition.
            /// </summary>
            public RecognizeResult()
            {
                for (int i = 0; i < 10; i++)
                {
                    _ruslt.Add("");
                }
            }
            public List<string> result
            {
                get { return _ruslt; }
                set
                {
                    _ruslt = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("result"));
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
        }
    }
}
