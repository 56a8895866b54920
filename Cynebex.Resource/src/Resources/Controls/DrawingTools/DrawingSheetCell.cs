/*
 * A spreadsheet-style cell control that turns mouse input into selection and editing requests for
 * a host, and keeps its styling, editability, selection and focus state in dependency properties.
 * A left click on a cell that is not SheetSelected only raises SingleSelected; a left click on a
 * cell that already is SheetSelected raises SingleSelected again and switches Editable on, so
 * editing takes two clicks. Holding the left button and moving over a cell that is not CellFocused
 * raises SelectMove, and a right press raises SingleSelectedUpdated and switches editing off.
 * Position and span read and write Grid attached properties, so they only affect layout inside a
 * Grid, while Merge passes spans to the view model and raises the cell's z-index.
 */
using GalaSoft.MvvmLight.Threading;
using Cynebex.Resource.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Controls.DrawingTools
{
    public class DrawingSheetCell : Control
    {
        /// <summary>
        /// Set to true by a right press, or by a left press on a cell that is not yet
        /// SheetSelected, and cleared again on left release.
        /// </summary>
        private bool JustSelect = false;
        #region Dependency Property

        /// <summary>
        /// Line height defaults to 1; the instance methods SetCellLineHeight and GetCellLineHeight
        /// wrap the static accessors for this cell.
        /// </summary>
        public static readonly DependencyProperty CellLineHeightProperty = DependencyProperty.Register("CellLineHeight",
                typeof(double), typeof(DrawingSheetCell), new PropertyMetadata((double)1D));

        /// <summary>
        /// False by default; IsEditable and the static GetEditable and SetEditable all read and
        /// write this one value.
        /// </summary>
        public static readonly DependencyProperty EditableProperty = DependencyProperty.Register("Editable", typeof(bool),
            typeof(DrawingSheetCell), new PropertyMetadata(false));

        public static readonly DependencyProperty CellBackgroundProperty = DependencyProperty.Register("CellBackground", typeof(Brush),
            typeof(DrawingSheetCell), new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty CellForegroundProperty = DependencyProperty.Register("CellForeground", typeof(Brush),
            typeof(DrawingSheetCell), new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// This font family object is created once in the metadata and is the shared default for
        /// every cell.
        /// </summary>
        public static readonly DependencyProperty CellFontFamilyProperty = DependencyProperty.Register("CellFontFamily", typeof(FontFamily),
            typeof(DrawingSheetCell), new PropertyMetadata(new FontFamily("Microsoft YaHei")));

        public static readonly DependencyProperty CellBorderProperty = DependencyProperty.Register("CellBorder", typeof(Brush),
            typeof(DrawingSheetCell), new PropertyMetadata(Brushes.Gray));

        #endregion Dependency Property

        #region Custom Event

        /// <summary>
        /// SelectMove receives this cell and fires on every mouse move while the left button is
        /// down, so a handler can be called many times in one drag.
        /// </summary>
        public delegate void OnSelectedMove(DrawingSheetCell cell);

        public event OnSelectedMove SelectMove;

        public delegate void OnSingleSelected(DrawingSheetCell cell);

        public event OnSingleSelected SingleSelected;

        public delegate void OnSingleSelectedUpdated(DrawingSheetCell cell);

        public event OnSingleSelectedUpdated SingleSelectedUpdated;

        #endregion Custom Event

        public DrawingSheetCell()
        {
            MouseLeftButtonDown += DrawingSheetCell_MouseLeftButtonDown;
            MouseLeftButtonUp += DrawingSheetCell_MouseLeftButtonUp;
            MouseMove += DrawingSheetCell_MouseMove;
            MouseRightButtonDown += DrawingSheetCell_MouseRightButtonDown;
        }

        /// <summary>
        /// Notifies before turning editing off. Leaving Handled false lets the right-button press
        /// keep routing to ancestor elements.
        /// </summary>
        private void DrawingSheetCell_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            JustSelect = true;
            SingleSelectedUpdated?.Invoke(this);
            DrawingSheetCell.SetEditable(this, false);
            e.Handled = false;
        }

        /// <summary>
        /// The handler never sets SheetSelected itself, so a second click enters editing only if a
        /// SingleSelected handler or other code has marked the cell selected. Marking the event
        /// handled stops the left press from bubbling further.
        /// </summary>
        private void DrawingSheetCell_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!GetSheetSelected(this))
            {
                SingleSelected?.Invoke(this);
                JustSelect = true;
            }
            else
            {

                SingleSelected?.Invoke(this);
                DrawingSheetCell.SetEditable(this, true);
            }
            e.Handled = true;
        }

        private void DrawingSheetCell_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (JustSelect)
            {
                JustSelect = false;
            }
        }

        #region Properties
        public bool IsEditable
        {
            get { return DrawingSheetCell.GetEditable(this); }
            set { DrawingSheetCell.SetEditable(this, value); }
        }

        /// <summary>
        /// Column and Row go through the Grid attached properties; setting Row through
        /// Grid.RowProperty has the same effect as Grid.SetRow.
        /// </summary>
        public int Column
        {
            get { return Grid.GetColumn(this); }
            set { Grid.SetColumn(this, value); }
        }

        public int Row
        {
            get { return Grid.GetRow(this); }
            set { this.SetValue(Grid.RowProperty, value); }
        }


        public static bool GetEditable(DependencyObject obj)
        {
            return (bool)obj.GetValue(EditableProperty);
        }

        public static void SetEditable(DependencyObject obj, bool value)
        {
            obj.SetValue(EditableProperty, value);
        }

        public void SetCellLineHeight(double value)
        {
            SetCellLineHeight(this, value);
        }
        public double GetCellLineHeight()
        {
            return GetCellLineHeight(this);
        }

        public static double GetCellLineHeight(DependencyObject obj)
        {
            return (double)obj.GetValue(CellLineHeightProperty);
        }

        public static void SetCellLineHeight(DependencyObject obj, double value)
        {
            obj.SetValue(CellLineHeightProperty, value);
        }


        /// <summary>
        /// Stores TextBox's TextDecorations property on this cell even though it is not a TextBox;
        /// the getter returns null when the stored value is not a TextDecorationCollection.
        /// </summary>
        public void SetCellTextDecorations(TextDecorationCollection value)
        {
            this.SetValue(TextBox.TextDecorationsProperty, value);

        }

        public TextDecorationCollection GetCellTextDecorations()
        {
            return this.GetValue(TextBox.TextDecorationsProperty) as TextDecorationCollection;
        }

        public static Brush GetCellBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(CellBackgroundProperty);
        }

        public static void SetCellBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(CellBackgroundProperty, value);
        }
        public static Brush GetCellForeground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(CellForegroundProperty);
        }

        public static void SetCellForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(CellForegroundProperty, value);
        }

        public static FontFamily GetCellFontFamily(DependencyObject obj)
        {
            return (FontFamily)obj.GetValue(CellFontFamilyProperty);
        }

        public static void SetCellFontFamily(DependencyObject obj, FontFamily value)
        {
            obj.SetValue(CellFontFamilyProperty, value);
        }


        public static Brush GetCellBorder(DependencyObject obj)
        {
            return (Brush)obj.GetValue(CellBorderProperty);
        }

        public static void SetCellBorder(DependencyObject obj, Brush value)
        {
            obj.SetValue(CellBorderProperty, value);
        }

        public void SetHorizontalAlignment(TextAlignment value)
        {
            this.SetValue(TextBox.TextAlignmentProperty, value);

        }

        /// <summary>
        /// The nullable cast yields null when the stored value is not a TextAlignment.
        /// </summary>
        public TextAlignment? GetHorizontalAlignment()
        {
            return this.GetValue(TextBox.TextAlignmentProperty) as TextAlignment?;
        }

        #endregion Properties

        /// <summary>
        /// A cell that is CellFocused raises no SelectMove, so dragging inside a focused cell does
        /// not extend a selection.
        /// </summary>
        private void DrawingSheetCell_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && !GetCellFocused(this))
            {
                SelectMove?.Invoke(this);
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            return base.MeasureOverride(constraint);
        }

        #region IsSheetSelected

        /// <summary>
        /// Registered as a normal property, but the static accessors take any DependencyObject; the
        /// left-press handler reads it to choose between selecting and editing.
        /// </summary>
        public static readonly DependencyProperty SheetSelectedProperty =
                                                DependencyProperty.Register("SheetSelected",
                                                typeof(bool),
                                                typeof(DrawingSheetCell),
                                                new PropertyMetadata(new PropertyChangedCallback(OnSelectionChanged)));

        public static bool GetSheetSelected(DependencyObject obj)
        {
            return (bool)obj.GetValue(SheetSelectedProperty);
        }

        public static void SetSheetSelected(DependencyObject obj, bool value)
        {
            obj.SetValue(SheetSelectedProperty, value);
        }
        #endregion

        #region CellFocused                                              

        /// <summary>
        /// Registered as an attached property, so it can be set on any element; this class reads it
        /// only to block SelectMove.
        /// </summary>
        public static readonly DependencyProperty CellFocusedProperty =
                                                DependencyProperty.RegisterAttached("CellFocused",
                                                typeof(bool),
                                                typeof(DrawingSheetCell), new PropertyMetadata(false,
                                                new PropertyChangedCallback(OnFocusedChanged)));

        public static bool GetCellFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(CellFocusedProperty);
        }

        public static void SetCellFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(CellFocusedProperty, value);
        }
        private static void OnFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region DependencyProperty
        /// <summary>
        /// MultiSelect reads and writes this flag for the cell.
        /// </summary>
        public static readonly DependencyProperty SheetGroupSelectedProperty = DependencyProperty.Register("SheetGroupSelected",
                typeof(bool), typeof(DrawingSheetCell), new PropertyMetadata(new PropertyChangedCallback(OnSelectionChanged)));

        public static bool GetSheetGroupSelected(DependencyObject obj)
        {
            return (bool)obj.GetValue(SheetGroupSelectedProperty);
        }

        public static void SetSheetGroupSelected(DependencyObject obj, bool value)
        {
            obj.SetValue(SheetGroupSelectedProperty, value);
        }

        public bool MultiSelect
        {
            get
            {
                return GetSheetGroupSelected(this);
            }
            set
            {
                SetSheetGroupSelected(this, value);
            }
        }

        private static void OnSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion
        #region merge and split
        /// <summary>
        /// Spans reach the cell only through a DrawingSheetCellViewModel data context; with any
        /// other data context only the z-index changes. For example, Merge(2, 3, 5) sets RowSpan 2
        /// and ColumnSpan 3 on the view model and z-index 5 on the cell.
        /// </summary>
        internal void Merge(int rowSpan, int columnSpan, int zIndex)
        {
            if(this.DataContext is DrawingSheetCellViewModel viewModel)
            {
                viewModel.RowSpan = rowSpan;
                viewModel.ColumnSpan = columnSpan;
            }
            Panel.SetZIndex(this, zIndex);
        }


        #endregion merge and split


        /// <summary>
        /// Nothing in this class assigns IsMerged or MergedBy; they are only settable from inside
        /// the assembly.
        /// </summary>
        public bool IsMerged { get; internal set; }
        public DrawingSheetCell MergedBy { get; internal set; }

        /// <summary>
        /// RowSpan and ColumnSpan read and write the Grid attached spans directly, apart from the
        /// view model spans that Merge sets.
        /// </summary>
        public int RowSpan
        {
            get
            {
                return Grid.GetRowSpan(this);
            }
            set
            {
                Grid.SetRowSpan(this, value);
            }
        }
        public int ColumnSpan
        {
            get
            {
                return Grid.GetColumnSpan(this);
            }
            set
            {
                Grid.SetColumnSpan(this, value);
            }
        }
    }
}
