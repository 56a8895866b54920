/*
 * Templated translation box. It finds its named template parts, wires their events and, outside
 * the designer, loads the supported languages from a web client. Typing or clicking Search sends
 * the trimmed text for translation between the first two supported languages. The direction
 * depends on whether the text holds any non-ASCII character. A non-empty result fills a word label
 * and a list, then fetches example sentences and renders each as a numbered paragraph in the rich
 * text box. Each new request cancels the token of the one before it.
 */
using Cynebex.Data;
using Cynebex.Web;
using Cynebex.Web.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Controls.Dictionarie
{
    #region TramplatePart
    // These names must match x:Name values in the control template. A part that is absent stays
    // null.
    [TemplatePart(Name = PART_Textbox, Type = typeof(TextBox))]
    [TemplatePart(Name = PART_Listbox, Type = typeof(ListBox))]
    [TemplatePart(Name = PART_RichTextbox, Type = typeof(RichTextBox))]
    [TemplatePart(Name = PART_Words, Type = typeof(TextBlock))]
    [TemplatePart(Name = PART_TabControl, Type = typeof(TabControl))]
    [TemplatePart(Name = PART_Search, Type = typeof(Button))]
    [TemplatePart(Name = PART_Close, Type = typeof(Button))]
    [TemplatePart(Name = PART_Insert, Type = typeof(Button))]
    [TemplatePart(Name = PART_Word, Type = typeof(Button))]
    #endregion
    public class SearchableTextBox : Control
    {
        #region Public Properies
        /// <summary>
        /// Set by LoadLanguageSupport. The handlers do nothing until it holds at least two entries,
        /// and they use entries 0 and 1 as the language pair.
        /// </summary>
        public List<LanguageVo> LangSupport { get; set; }
        /// <summary>
        /// Token source for the translation in flight. It is replaced on every LoadTransLate call,
        /// so only the latest request keeps a live token.
        /// </summary>
        private CancellationTokenSource CancellationToken { get; set; }
        /// <summary>
        /// Holds the example sentences from the most recent lookup that returned any.
        /// </summary>
        public IList<DictionaryExamplesVo> List { get; set; }
        public Client client { get; } = new Client(null);
        /// <summary>
        /// Raised by the Word button, with this control as the argument.
        /// </summary>
        public event Action<SearchableTextBox> BuildWordCard;
        /// <summary>
        /// True shows Insert and hides Word, and false does the reverse. Hidden still reserves
        /// layout space. It does nothing until both buttons have been found from the template.
        /// </summary>
        private static void IsPPTModeChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var SearchableTextBox = d as SearchableTextBox;
            if (SearchableTextBox != null && SearchableTextBox._PART_Insert != null && SearchableTextBox._PART_Word != null)
            {
                if ((bool)e.NewValue)
                {
                    SearchableTextBox._PART_Insert.Visibility = Visibility.Visible;
                    SearchableTextBox._PART_Word.Visibility = Visibility.Hidden;
                }
                else
                {
                    SearchableTextBox._PART_Insert.Visibility = Visibility.Hidden;
                    SearchableTextBox._PART_Word.Visibility = Visibility.Visible;
                }
            }
        }

        public bool IsPPTMode
        {
            get
            {
                return (bool)GetValue(IsPPTModeProperty);
            }
            set
            {
                SetValue(IsPPTModeProperty, value);
            }
        }
        #endregion
        #region Private Const
        private const string PART_Textbox = "PART_TextboxTemplate";
        private const string PART_Listbox = "PART_ListboxTemplate";
        private const string PART_RichTextbox = "PART_RichTextboxTemplate";
        private const string PART_Words = "PART_WordsTemplate";
        private const string PART_TabControl = "PART_TabControlTemplate";
        private const string PART_Search = "PART_SearchTemplate";
        private const string PART_Close = "PART_CloseTemplate";
        private const string PART_Insert = "PART_InsertTemplate";
        private const string PART_Word = "PART_WordTemplate";
        #endregion
        #region Private Fields
        private static Type _typeself = typeof(SearchableTextBox);
        public TextBox _PART_Textbox;
        public ListBox _PART_Listbox;
        public RichTextBox _PART_RichTextbox;
        public TextBlock _PART_Words;
        public TabControl _PART_TabControl;
        public Button _PART_Search;
        public Button _PART_Close;
        public Button _PART_Insert;
        public Button _PART_Word;
        /// <summary>
        /// Default is false, so Word shows and Insert is hidden unless the mode is set.
        /// </summary>
        private static readonly DependencyProperty IsPPTModeProperty = DependencyProperty.Register("IsPPTMode", typeof(bool), _typeself, new PropertyMetadata(IsPPTModeChangedCallback));
        #endregion
        #region Constructor
        static SearchableTextBox()
        {
            // Points the default style key at this type, so the theme's style for it supplies the
            // template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchableTextBox), new FrameworkPropertyMetadata(typeof(SearchableTextBox)));
        }

        #endregion

        #region Overriden Methods
        public async override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Detaches handlers from the parts found last time before looking them up again.
            // Without this, re-applying a template would leave handlers on old parts or attach
            // them twice.
            UnSubscribeEvents();
            _PART_Textbox = this.GetTemplateChild(PART_Textbox) as TextBox;
            _PART_Listbox = this.GetTemplateChild(PART_Listbox) as ListBox;
            _PART_RichTextbox = this.GetTemplateChild(PART_RichTextbox) as RichTextBox;
            _PART_Words = this.GetTemplateChild(PART_Words) as TextBlock;
            _PART_TabControl = this.GetTemplateChild(PART_TabControl) as TabControl;
            _PART_Search = this.GetTemplateChild(PART_Search) as Button;
            _PART_Close = this.GetTemplateChild(PART_Close) as Button;
            _PART_Insert = this.GetTemplateChild(PART_Insert) as Button;
            _PART_Word = this.GetTemplateChild(PART_Word) as Button;
            SubscribeEvents();
            // Replays the mode callback now that the buttons exist. A change set earlier found
            // null parts and did nothing. The old value is the inverse only so the arguments
            // describe a change.
            IsPPTModeChangedCallback(this, new DependencyPropertyChangedEventArgs(IsPPTModeProperty, !IsPPTMode, IsPPTMode));
            // Skips the web call when the control is shown in a visual designer.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                await LoadLanguageSupport();
            }
        }
        /// <summary>
        /// Parts missing from the template are skipped, so their events are simply never handled.
        /// </summary>
        private void SubscribeEvents()
        {
            if (_PART_Textbox != null)
            {
                _PART_Textbox.TextChanged += _PART_Textbox_TextChanged;
            }
            if (_PART_Search != null)
            {
                _PART_Search.Click += _PART_Search_Click;
            }
            if (_PART_Close != null)
            {
                _PART_Close.Click += _PART_Close_Click;
            }
            if (_PART_Word != null)
            {
                _PART_Word.Click += _PART_Word_Click;
            }
            if (_PART_Insert != null)
            {
                _PART_Insert.Click += _PART_Insert_Click;
            }
        }

        private void UnSubscribeEvents()
        {
            if (_PART_Textbox != null)
            {
                _PART_Textbox.TextChanged -= _PART_Textbox_TextChanged;
            }
            if (_PART_Search != null)
            {
                _PART_Search.Click -= _PART_Search_Click;
            }

            if (_PART_Close != null)
            {
                _PART_Close.Click -= _PART_Close_Click;
            }
            if (_PART_Word != null)
            {
                _PART_Word.Click -= _PART_Word_Click;
            }
            if (_PART_Insert != null)
            {
                _PART_Insert.Click -= _PART_Insert_Click;
            }
        }

        #endregion
        #region Private
        /// <summary>
        /// Uses the cached user token and casts the response data to List&lt;LanguageVo&gt;. On any
        /// exception the message goes to the console and LangSupport keeps its earlier value, which
        /// is null at first, so the handlers return early.
        /// </summary>
        private async Task LoadLanguageSupport()
        {
            try
            {
                var rsp = await client.GetLanguageSupportUsingGETAsync(UserCache.Data.Token);
                LangSupport = (List<LanguageVo>)rsp.Data;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private async Task LoadTransLate(string Text, string from, string to)
        {
            try
            {
                // Cancels the previous request's token before starting a new one, so fast typing
                // leaves only the newest request with a live token.
                CancellationToken?.Cancel();
                CancellationToken = new CancellationTokenSource();
                // With languages A and B, text that contains a non-ASCII character is translated
                // from A to B, while plain ASCII such as "hello" goes from B to A.
                var _rsp = await client.TranslateUsingGETAsync(Text, IsChinaString(Text) ? from : to, IsChinaString(Text) ? to : from, UserCache.Data.Token, CancellationToken.Token);
                var result = _rsp.Data;
                // Old results are cleared only after the new translation arrives, so the previous
                // output stays visible while it is pending.
                _PART_Listbox.Items.Clear();
                _PART_RichTextbox.Document.Blocks.Clear();
                if (!string.IsNullOrEmpty(result))
                {

                    _PART_Words.Text = string.Empty;
                    BuidWordsCard(result);

                    _PART_Listbox.Items.Add(result);
                    // Examples are always requested as from-language text paired with to-language
                    // text. The non-ASCII side is passed as the from text, whichever of input and
                    // result that is.
                    var rsp = await client.DictionaryExamplesUsingGETAsync(from, IsChinaString(Text) ? Text : result, to, IsChinaString(Text) ? result : Text, UserCache.Data.Token, CancellationToken.Token);
                    if (rsp.Data != null)
                    {

                        var index = 0;
                        List = rsp.Data.List;
                        // Pre-increment numbers the cards from 1.
                        foreach (var item in rsp.Data.List)//构建卡片
                        {
                            BuidSentenceCard(item, ++index);
                        }
                    }
                    else
                    {
                        // Leaves the control with no examples when the service returns none.
                        List?.Clear();
                    }
                    _PART_TabControl.Visibility = Visibility.Visible;
                }
                else
                {
                    // An empty result hides the tabs and resets them to the first tab.
                    _PART_TabControl.Visibility = Visibility.Hidden;
                    _PART_TabControl.SelectedIndex = 0;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Renders one example as a paragraph. The source sentence comes first in heavy weight,
        /// with its term in orange. After a carriage return comes the target sentence in light
        /// weight, left-padded so it sits under the text past the number. For index 12 that is 2 *
        /// 2 + 1 = 5 spaces.
        /// </summary>
        private void BuidSentenceCard(DictionaryExamplesVo item, int index)
        {
            var paragraph = new Paragraph();
            var run = new Run($"{index}.{item.SourcePrefix}");
            run.FontWeight = FontWeight.FromOpenTypeWeight(999);
            paragraph.Inlines.Add(run);
            run = new Run(item.SourceTerm);
            run.FontWeight = FontWeight.FromOpenTypeWeight(999);
            run.Foreground = Brushes.Orange;
            paragraph.Inlines.Add(run);
            run = new Run(item.SourceSuffix);
            run.FontWeight = FontWeight.FromOpenTypeWeight(999);
            paragraph.Inlines.Add(run);
            var target = item.TargetPrefix + item.TargetTerm + item.TargetSuffix;
            target = target.PadLeft(target.Length + (index.ToString().Length * 2) + 1);
            run = new Run("\r" + target);
            run.FontWeight = FontWeight.FromOpenTypeWeight(20);
            paragraph.Inlines.Add(run);
            _PART_RichTextbox.Document.Blocks.Add(paragraph);
        }

        private void BuidWordsCard(string text)
        {
            // The word label always shows the fixed prefix before the translated text.
            _PART_Words.Text = "art.  " + text;
        }

        /// <summary>
        /// Returns true at the first character whose code is 128 or above, and false for all-ASCII
        /// or empty text. Any non-ASCII letter counts, so "café" is true.
        /// </summary>
        private bool IsChinaString(string CString)
        {
            bool Res = false;
            for (int i = 0; i < CString.Length; i++)
            {
                if (Convert.ToInt32(Convert.ToChar(CString.Substring(i, 1))) < Convert.ToInt32(Convert.ToChar(128)))
                {
                    Res = false;
                }
                else
                {
                    return Res = true;
                }
            }
            return Res;
        }
        #endregion
        #region EventHandler
        /// <summary>
        /// Fires on every keystroke. Each one starts a new translation and cancels the token of the
        /// one before.
        /// </summary>
        private async void _PART_Textbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (LangSupport == null || LangSupport.Count < 2)
            {
                return;
            }
            await LoadTransLate(_PART_Textbox.Text.Trim(), LangSupport[0].Name, LangSupport[1].Name);
        }

        private async void _PART_Search_Click(object sender, RoutedEventArgs e)
        {
            if (LangSupport == null || LangSupport.Count < 2)
            {
                return;
            }
            await LoadTransLate(_PART_Textbox.Text.Trim(), LangSupport[0].Name, LangSupport[1].Name);
        }

        private void _PART_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes the hosting window. Window.GetWindow returns null when the control is not
            // inside one.
            Window.GetWindow(this).Close();
        }

        private void _PART_Insert_Click(object sender, RoutedEventArgs e)
        {

        }

        private void _PART_Word_Click(object sender, RoutedEventArgs e)
        {
            BuildWordCard?.Invoke(this);
        }

        /// <summary>
        /// Lets a click anywhere on the control drag the window. DragMove throws when the left
        /// button is not pressed, and that is caught and logged.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            try
            {
                Window.GetWindow(this).DragMove();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion
    }
}
