/*
 * View model for one cell of a drawing-sheet grid: position and span, text, size, brushes and font
 * settings, each exposed as a change-notifying property. Every setter compares the new value with
 * the stored one and does nothing when they are equal. Otherwise it stores the value and raises
 * PropertyChanged; the grid, text, size and brush setters also raise CellChanged so a listener can
 * react to layout or content edits. The font and text-format setters raise PropertyChanged only.
 * For Json.NET, Element is skipped and TextDecorations goes through a custom converter.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;

namespace Cynebex.Resource.ViewModel
{
    /// <summary>
    /// 黑板报单元视图模型
    /// </summary>
    public class DrawingSheetCellViewModel : GalaSoft.MvvmLight.ViewModelBase, IInputable
    {
        /// <summary>
        /// Defaults to 0; together with Column, RowSpan and ColumnSpan it decides where the cell
        /// sits in the grid.
        /// </summary>
        private int _Row;
        /// <summary>
        /// 行
        /// </summary>
        public int Row
        {
            get { return _Row; }
            set
            {
                if (_Row != value)
                {
                    _Row = value;
                    RaisePropertyChanged(() => Row);
                    OnCellChanged();
                }

            }
        }

        /// <summary>
        /// Spans start at 1, so a new cell covers one row and one column.
        /// </summary>
        private int _RowSpan = 1;
        /// <summary>
        /// 行合并
        /// </summary>
        public int RowSpan
        {
            get { return _RowSpan; }
            set
            {
                if (_RowSpan != value)
                {
                    _RowSpan = value;
                    RaisePropertyChanged(() => RowSpan);
                    OnCellChanged();
                }

            }
        }

        private int _Column;
        /// <summary>
        /// 列
        /// </summary>
        public int Column
        {
            get { return _Column; }
            set
            {
                if (_Column != value)
                {
                    _Column = value;
                    RaisePropertyChanged(() => Column);
                    OnCellChanged();
                }

            }
        }

        private int _ColumnSpan = 1;
        /// <summary>
        /// 列合并
        /// </summary>
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set
            {
                if (_ColumnSpan != value)
                {
                    _ColumnSpan = value;
                    RaisePropertyChanged(() => ColumnSpan);
                    OnCellChanged();
                }

            }
        }

        /// <summary>
        /// Strings compare by value, so assigning equal text raises nothing.
        /// </summary>
        private string _Text;
        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set
            {
                if (_Text != value)
                {
                    _Text = value;
                    RaisePropertyChanged(() => Text);
                    OnCellChanged();
                }

            }
        }

        /// <summary>
        /// The double comparison is exact, so any difference at all counts as a change and raises
        /// both events.
        /// </summary>
        private double _Height;
        /// <summary>
        /// 高度
        /// </summary>
        public double Height
        {
            get { return _Height; }
            set
            {
                if (_Height != value)
                {
                    _Height = value;
                    RaisePropertyChanged(() => Height);
                    OnCellChanged();
                }

            }
        }

        private double _Width;
        /// <summary>
        /// 宽度
        /// </summary>
        public double Width
        {
            get { return _Width; }
            set
            {
                if (_Width != value)
                {
                    _Width = value;
                    RaisePropertyChanged(() => Width);
                    OnCellChanged();
                }

            }
        }

        /// <summary>
        /// Brushes compare by reference. A new brush of the same colour still counts as a change,
        /// while changing the current brush in place raises nothing.
        /// </summary>
        private Brush _Backgroud = Brushes.White;
        /// <summary>
        /// 背景
        /// </summary>
        public Brush Backgroud
        {
            get { return _Backgroud; }
            set
            {
                if (_Backgroud != value)
                {
                    _Backgroud = value;
                    RaisePropertyChanged(() => Backgroud);
                    OnCellChanged();
                }

            }
        }

        /// <summary>
        /// Backs CellBorder; bindings and JSON see the property name CellBorder, not this field's
        /// name.
        /// </summary>
        private Brush _BorderBrush = Brushes.Gray;

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Brush CellBorder
        {
            get { return _BorderBrush; }
            set
            {
                if (_BorderBrush != value)
                {
                    _BorderBrush = value;
                    RaisePropertyChanged(() => CellBorder);
                    OnCellChanged();
                }
            }
        }

        private Brush _foreground = Brushes.Black;
        /// <summary>
        /// 前景色
        /// </summary>
        public Brush Foreground
        {
            get { return _foreground; }
            set
            {
                if (_foreground != value)
                {
                    _foreground = value;
                    RaisePropertyChanged(() => Foreground);
                    OnCellChanged();
                }

            }
        }

        /// <summary>
        /// Filled from the shared default-font helper when each instance is created.
        /// </summary>
        private FontFamily _fontFamily = Resources.WorkArounds.FontsCollectionHelper.GetDefault();
        /// <summary>
        /// 字体
        /// </summary>
        public FontFamily FontFamily
        {
            get { return _fontFamily; }
            set
            {
                // From this setter on, only PropertyChanged is raised; CellChanged listeners are
                // not told of font or format edits.
                if (_fontFamily != value)
                {
                    _fontFamily = value;
                    RaisePropertyChanged(() => FontFamily);
                }

            }
        }

        /// <summary>
        /// Starts at 100; the setter accepts any value.
        /// </summary>
        private double _textOpacity = 100;
        /// <summary>
        /// 文字透明度
        /// </summary>
        public double TextOpacity
        {
            get { return _textOpacity; }
            set
            {
                if (_textOpacity != value)
                {
                    _textOpacity = value;
                    RaisePropertyChanged(() => TextOpacity);
                }

            }
        }

        /// <summary>
        /// The live control for this cell. JSON skips it, so it is not written out and stays unset
        /// after loading.
        /// </summary>
        [JsonIgnore]
        public Resources.Controls.DrawingTools.DrawingSheetCell Element { get; set; }

        private FontWeight _fontWeight = FontWeights.Normal;

        /// <summary>
        /// 粗细
        /// </summary>
        public FontWeight FontWeight
        {
            get
            {
                return _fontWeight;
            }
            set
            {
                if (_fontWeight != value)
                {
                    _fontWeight = value;
                    RaisePropertyChanged(() => FontWeight);
                }
            }
        }


        private FontStyle _fontStyle = FontStyles.Normal;
        /// <summary>
        /// 样式
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                return _fontStyle;
            }
            set
            {
                if (_fontStyle != value)
                {
                    _fontStyle = value;
                    RaisePropertyChanged(() => FontStyle);
                }
            }
        }


        /// <summary>
        /// Null by default, meaning no decorations; the attribute sends JSON reading and writing
        /// through the custom converter.
        /// </summary>
        private TextDecorationCollection _textDecorations;

        /// <summary>
        /// 文本效果
        /// </summary>
        [JsonConverter(typeof(Resources.Converters.TextDecorationCollectionJsonConverter))]
        public TextDecorationCollection TextDecorations
        {
            get
            {
                return _textDecorations;
            }
            set
            {
                // Compares by reference, so a new collection with the same entries still raises
                // PropertyChanged.
                if (_textDecorations != value)
                {
                    _textDecorations = value;
                    RaisePropertyChanged(() => TextDecorations);
                }
            }
        }


        /// <summary>
        /// Defaults: font size 21, and LineHeight 1 below.
        /// </summary>
        private double _fontSize = 21;

        /// <summary>
        /// 字号
        /// </summary>
        public double FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                if (_fontSize != value)
                {
                    _fontSize = value;
                    RaisePropertyChanged(() => FontSize);
                }
            }
        }


        private double _lineHeight = 1;

        /// <summary>
        /// 行高
        /// </summary>
        public double LineHeight
        {
            get
            {
                return _lineHeight;
            }
            set
            {
                if (_lineHeight != value)
                {
                    _lineHeight = value;
                    RaisePropertyChanged(() => LineHeight);
                }
            }
        }

        /// <summary>
        /// Starts at the enum default, TextAlignment.Left.
        /// </summary>
        private TextAlignment _horizontalAlignment;

        /// <summary>
        /// 水平对齐方式
        /// </summary>
        public TextAlignment HorizontalAlignment
        {
            get
            {
                return _horizontalAlignment;
            }
            set
            {
                if (_horizontalAlignment != value)
                {
                    _horizontalAlignment = value;
                    RaisePropertyChanged(() => HorizontalAlignment);

                }
            }
        }

        /// <summary>
        /// Raised with the changed cell as its argument, after PropertyChanged, and only from the
        /// grid, text, size and brush setters.
        /// </summary>
        public event Action<DrawingSheetCellViewModel> CellChanged;

        private void OnCellChanged()
        {
            // The ?. invokes whatever handlers are attached at that moment and does nothing when
            // there are none.
            CellChanged?.Invoke(this);
        }

        /// <summary>
        /// 打印对象
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Text for debugging: position, spans and raw text; a null Text prints as empty.
            return $"Row={Row}, Column={Column}, RowSpan={RowSpan}, ColumnSpan={ColumnSpan}, Text={Text}";
        }
    }
}
