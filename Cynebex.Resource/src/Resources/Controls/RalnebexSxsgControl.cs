/*
 * A templated control that filters what its TextBox receives and passes width changes on to its
 * parent. Typed input is blocked when it contains any non-letter, and a text change whose added
 * text is made only of Han characters is removed again. OnApplyTemplate must detach handlers from
 * the old TextBox before the template parts are fetched, then attach them to the new one.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Cynebex.Resource.Resources.Controls
{
        [TemplatePart(Name = TextBoxTemplate, Type = typeof(TextBox))]
        [TemplatePart(Name = ViewBoxTemplate, Type = typeof(Viewbox))]
        [TemplatePart(Name = GridTemplate, Type = typeof(System.Windows.Controls.Grid))]
        public class RalnebexSxsgControl : Control
        {
            private static readonly Type _typeSelf = typeof(RalnebexSxsgControl);

            private const string TextBoxTemplate = "PART_TextBoxTemplate";
            private const string ViewBoxTemplate = "PART_ViewBoxTemplate";
            private const string GridTemplate = "PART_GridTemplate";

            public TextBox _TextBoxTemplate;
            private Viewbox _ViewBoxTemplate;
            private System.Windows.Controls.Grid _GridTemplate;


        static RalnebexSxsgControl()
            {
                // Makes the control take its look from the default style keyed to this type.
                DefaultStyleKeyProperty.OverrideMetadata(typeof(RalnebexSxsgControl), new FrameworkPropertyMetadata(typeof(RalnebexSxsgControl)));
            }
           
            public override void OnApplyTemplate()//应用模板
            {
                base.OnApplyTemplate();

                //先取消之前的事件关联(以及在OnApplyTemplate()方法中，必须清除现有的事件处理程序，并重写控件可能选择处理的任何其他事件)

                UnSubscribeEvents();

                // Each as-cast yields null when the template lacks that part, so SubscribeEvents
                // checks for null before attaching.
                _TextBoxTemplate = GetTemplateChild(TextBoxTemplate) as TextBox;
                _ViewBoxTemplate = GetTemplateChild(ViewBoxTemplate) as Viewbox;
                _GridTemplate = GetTemplateChild(GridTemplate) as System.Windows.Controls.Grid;


                //取得模版中控件的引用，以及初始控件值以及调整模版引用
                Init();

                //订阅事件
                SubscribeEvents();

            }



            private void Init()
            {

            }


            private void SubscribeEvents()
            {
                if (_TextBoxTemplate != null)
                {
                    _TextBoxTemplate.SizeChanged += _TextBoxTemplate_SizeChanged;
                    _TextBoxTemplate.PreviewTextInput += _TextBoxTemplate_PreviewTextInput;
                    _TextBoxTemplate.TextChanged += _TextBoxTemplate_TextChanged;
                }
            }

            /// <summary>
            /// This still holds the previous template's TextBox, so handlers come off it before the
            /// field is overwritten; without this, a reapplied template could raise every handler
            /// twice.
            /// </summary>
            private void UnSubscribeEvents()
            {
                if (_TextBoxTemplate != null)
                {
                    _TextBoxTemplate.SizeChanged -= _TextBoxTemplate_SizeChanged;
                    _TextBoxTemplate.PreviewTextInput -= _TextBoxTemplate_PreviewTextInput;
                    _TextBoxTemplate.TextChanged -= _TextBoxTemplate_TextChanged;
                }
            }

            private void _TextBoxTemplate_PreviewTextInput(object sender, TextCompositionEventArgs e)
            {
                var re = new Regex("[^a-zA-Z]+"); // 匹配非字母
                // For example, "a" has no match and is let through, while "1" or "a1" matches and
                // is blocked.
                bool handled = re.IsMatch(e.Text);
                e.Handled = handled;
            }

            private void _TextBoxTemplate_TextChanged(object sender, TextChangedEventArgs e)
            {

                // A lone "-" ends handling here without inspecting the change.
                if (_TextBoxTemplate.Text.Length == 1 && _TextBoxTemplate.Text =="-")
                {
                    e.Handled = true;
                    return;
                }
                TextBox textBox = sender as TextBox;
                TextChange[] s = new TextChange[e.Changes.Count];
                e.Changes.CopyTo(s, 0);
                // Only the first change in the batch is checked.
                int offSet = s[0].Offset;
                if (s[0].AddedLength > 0)
                {
                    var re1 = new Regex("[^一-龥]+");//新增内容全部为汉字时将其移除
                    // For example, typing "中" after "ab" gives offset 2 and length 1, and the
                    // regex finds no non-Han run, so the text is removed; "a中" matches on "a" and
                    // is kept.
                    var handled1 = re1.IsMatch(textBox.Text.Substring(offSet, s[0].AddedLength));
                    if (!handled1)
                    {
                        // The handler is detached while Text is set, so the resulting change is not
                        // checked again.
                        textBox.TextChanged -= _TextBoxTemplate_TextChanged;
                        textBox.Text = textBox.Text.Remove(offSet, s[0].AddedLength);
                        textBox.TextChanged += _TextBoxTemplate_TextChanged;
                        // Puts the caret back where the removed text started.
                        textBox.Select(offSet, 0);
                    }
                }
            }

            private void _TextBoxTemplate_SizeChanged(object sender, SizeChangedEventArgs e)
            {
                // A previous width of zero, as on first layout, is skipped so the ratio never
                // divides by zero; otherwise a TextBox going from 100 to 150 scales a 200-wide
                // parent to 300.
                if (e.PreviousSize.Width != 0)
                {
                    var widthRatio = e.NewSize.Width / e.PreviousSize.Width;
                    (Parent as DesignedItembase).Width = (Parent as DesignedItembase).Width*widthRatio;
                }
            }
        }
}
