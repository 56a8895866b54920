/*
 * Shows a numbered list of example sentences and their translations inside the RichTextBox of the
 * control's template. When the template is applied, it looks up the named parts, takes the
 * examples from List or from DataContext.List, clears the document and adds one paragraph per
 * example through BuidSentenceCard. Cards are built only while the template is being applied, so
 * changing List afterwards has no visible effect until the template is applied again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using HTMLConverter;

namespace Cynebex.Resource.Resources.Controls.Dictionarie
{
    /// <summary>
    /// 单词卡片控件，按序号显示例句及其译文
    /// </summary>
    [TemplatePart(Name = PART_Textbox, Type = typeof(TextBox))]
    [TemplatePart(Name = PART_RichTextbox, Type = typeof(RichTextBox))]
    [TemplatePart(Name = PART_Words, Type = typeof(TextBlock))]
    [TemplatePart(Name = PART_TabControl, Type = typeof(TabControl))]
    public class WordCardControl : Control
    {
        private const string PART_Textbox = "PART_TextboxTemplate";
        private const string PART_RichTextbox = "PART_RichTextboxTemplate";
        private const string PART_Words = "PART_WordsTemplate";
        private const string PART_TabControl = "PART_TabControlTemplate";
        private static Type _typeself;

        static WordCardControl()
        {
            _typeself = typeof(WordCardControl);

            // Makes the control look up a default style keyed by its own type, so a theme style
            // has to supply the template that contains the named parts.
            DefaultStyleKeyProperty.OverrideMetadata(_typeself, new FrameworkPropertyMetadata(_typeself));
        }

        public TextBox _PART_Textbox;
        public RichTextBox _PART_RichTextbox;
        public TextBlock _PART_Words;
        public TabControl _PART_TabControl;

        public IList<Web.Models.DictionaryExamplesVo> List { get; set; }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            //取消订阅
            UnSubscribeEvents();
            //这里把响应的xaml控件换成代码引用，然后赋予给变量方便后续逻辑操作
            _PART_Textbox = GetTemplateChild(PART_Textbox) as TextBox;
            _PART_RichTextbox = GetTemplateChild(PART_RichTextbox) as RichTextBox;
            _PART_Words = GetTemplateChild(PART_Words) as TextBlock;
            _PART_TabControl = GetTemplateChild(PART_TabControl) as TabControl;

            // The list is taken from the List property; when that is unset it is read from the
            // DataContext through dynamic binding, and a context with no List member yields no
            // cards.
            dynamic dataContext = this.DataContext;
            dynamic list = this.List;
            if (list == null && dataContext != null)
            {
                try
                {
                    list = dataContext.List;
                }
                catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
                {
                    list = null;
                }
            }
            int i = 0;
            // The template must provide PART_RichTextboxTemplate as a RichTextBox, because its
            // document is used here directly; clearing it first stops a reapplied template from
            // adding a second copy of every card.
            _PART_RichTextbox.Document.Blocks.Clear();

            if (list != null)
            {
                foreach (var item in list)
                {
                    // Numbering starts at 1 because i is pre-incremented; since list is dynamic,
                    // the call is bound at run time and each item must be a DictionaryExamplesVo.
                    BuidSentenceCard(item, ++i);
                }
            }


            //订阅
            SubscribeEvents();
        }

        private void SubscribeEvents()
        {
        }
        private void UnSubscribeEvents()
        {

        }

        private void BuidSentenceCard(Web.Models.DictionaryExamplesVo item, int index)
        {
            Paragraph paragraph = new Paragraph();

            Run run = new Run(string.Format("{0}.{1}", index, item.SourcePrefix));
            // FromOpenTypeWeight accepts values from 1 to 999, so 999 is the heaviest weight; the
            // number, prefix, term and suffix of the source sentence all use it, and only the term
            // is colored orange.
            run.FontWeight = FontWeight.FromOpenTypeWeight(999);
            paragraph.Inlines.Add(run);

            run = new Run(item.SourceTerm);
            run.FontWeight = FontWeight.FromOpenTypeWeight(999);
            run.Foreground = System.Windows.Media.Brushes.Orange;
            paragraph.Inlines.Add(run);

            run = new Run(item.SourceSuffix);
            run.FontWeight = FontWeight.FromOpenTypeWeight(999);
            paragraph.Inlines.Add(run);

            // A null prefix, term or suffix concatenates as an empty string.
            string targetStr = item.TargetPrefix + item.TargetTerm + item.TargetSuffix;
            // Adds twice the digit count of the index plus one leading spaces, so index 3 adds 3
            // spaces and index 12 adds 5.
            targetStr = targetStr.PadLeft(targetStr.Length + index.ToString().Length * 2 + 1);
            run = new Run("\r"+targetStr);
            // Weight 20 makes the translation much lighter than the weight-999 source runs above
            // it.
            run.FontWeight = FontWeight.FromOpenTypeWeight(20);
            paragraph.Inlines.Add(run);

            _PART_RichTextbox.Document.Blocks.Add(paragraph);
        }
    }
}
