/*
 * Implements an editable table: a Grid named bg holds DrawingSheetCell children and splitters,
 * built from the Column and Row properties and from cell data handed in earlier through
 * SetCellsData. The user selects one cell or drags out a rectangle, then merges or splits cells,
 * inserts or deletes rows and columns from the context menu, resizes rows and columns with
 * splitters, and restyles the selection through the Cell* properties. Selection is shared through
 * SelectedCell, each cell's MultiSelect flag and the selection model that range selection fills
 * and merging reads. Every edit ends in SaveSheetData, which debounces with a timer and raises
 * DataChanged on the UI thread.
 */
using GalaSoft.MvvmLight.Messaging;
using Cynebex.Data.Model;
using Cynebex.Resource.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Controls.DrawingTools
{
    /// <summary>
    /// DrawingSheet_V2.xaml 的交互逻辑
    /// </summary>
    public partial class DrawingSheet_V2 : UserControl, IAutoSIzable
    {
        /// <summary>
        /// Cell view models handed in by SetCellsData. The first build reads row heights, column
        /// widths, cell data and spans from it. AddRow with cell generation then sets it to null
        /// once merges are restored, so it only shapes the initial build.
        /// </summary>
        private List<DrawingSheetCellViewModel> _initialData;

        /// <summary>
        /// Source of z-index values: each merge calls Add and then reads ZIndex, so a later merge
        /// is stacked above earlier ones. The mask overlay uses it as its data context.
        /// </summary>
        public LayerManager Layer;

        /// <summary>
        /// Rectangle chosen by GroupSelect: its top-left cell plus row and column spans. MergeCell
        /// reads it, and Child_SingleSelected sets Cell to null, so a merge only acts on a range
        /// selected by dragging since the last single selection.
        /// </summary>
        private SheetSelectionModel ssm = new SheetSelectionModel();

        public delegate void OnCellAdded(DrawingSheetCell item, int row, int column);

        public event OnCellAdded CellAdded;

        #region PropertyBrowser

        /// <summary>
        /// Number of rows. The first change away from 0 builds the row definitions and every cell;
        /// later changes only update the bound table data and the parent's minimum height (see
        /// OnRowChanged).
        /// </summary>
        public static readonly DependencyProperty RowProperty = DependencyProperty.Register("Row", typeof(int), typeof(DrawingSheet_V2), new PropertyMetadata(0, OnRowChanged));

        /// <summary>
        /// The style properties in this region share one pattern: the change callback copies the
        /// new value into the view model of every cell with MultiSelect set, plus SelectedCell, and
        /// then schedules a save. Cells outside the selection at that moment keep their old value.
        /// </summary>
        public static readonly DependencyProperty CellBackgroundProperty = DependencyProperty.Register("CellBackground", typeof(Brush), typeof(DrawingSheet_V2), new PropertyMetadata(Brushes.White, OnCellBackroundChanged));

        public static readonly DependencyProperty CellForegroundProperty = DependencyProperty.Register("CellForeground", typeof(Brush), typeof(DrawingSheet_V2), new PropertyMetadata(Brushes.Black, OnCellForegroundChanged));

        public static readonly DependencyProperty CellFontFamilyProperty = DependencyProperty.Register("CellFontFamily", typeof(FontFamily), typeof(DrawingSheet_V2), new PropertyMetadata(new FontFamily("Microsoft YaHei"), OnCellFontFamilyChanged));

        public static readonly DependencyProperty CellFontSizeProperty = DependencyProperty.Register("CellFontSize", typeof(double), typeof(DrawingSheet_V2), new PropertyMetadata(21.0, OnCellFontSizeChanged));

        public static readonly DependencyProperty CellLineHeightProperty = DependencyProperty.Register("CellLineHeight", typeof(double), typeof(DrawingSheet_V2), new PropertyMetadata(21.0, OnCellLineHeightChanged));

        public static readonly DependencyProperty CellHorizontalAlignmentProperty = DependencyProperty.Register("CellHorizontalAlignment", typeof(TextAlignment), typeof(DrawingSheet_V2), new PropertyMetadata(TextAlignment.Left, OnCellHorizontalAlignmentChanged));

        public static readonly DependencyProperty CellTextOpacityProperty = DependencyProperty.Register("CellTextOpacity", typeof(double), typeof(DrawingSheet_V2), new PropertyMetadata(100.0, OnCellTextOpacityChanged));

        public static readonly DependencyProperty CellFontWeightProperty = DependencyProperty.Register("CellFontWeight", typeof(FontWeight), typeof(DrawingSheet_V2), new PropertyMetadata(FontWeights.Normal, OnCellFontWeightChanged));

        public static readonly DependencyProperty CellFontStyleProperty = DependencyProperty.Register("CellFontStyle", typeof(FontStyle), typeof(DrawingSheet_V2), new PropertyMetadata(FontStyles.Normal, OnCellFontStyleChanged));

        public static readonly DependencyProperty CellTextDecorationsProperty = DependencyProperty.Register("CellTextDecorations", typeof(TextDecorationCollection), typeof(DrawingSheet_V2), new PropertyMetadata(null, OnCellTextDecorationsChanged));

        /// <summary>
        /// 表格的行数
        /// </summary>
        public static int GetRow(DependencyObject obj)
        {
            return (int)obj.GetValue(RowProperty);
        }

        public static void SetRow(DependencyObject obj, int value)
        {
            obj.SetValue(RowProperty, value);
        }

        public static Brush GetCellBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(CellBackgroundProperty);
        }

        public static void SetCellBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(CellBackgroundProperty, value);
        }

        private static void OnCellBackroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Targets are the range-selected cells plus the single selected cell. If SelectedCell
            // also has MultiSelect set, it is in the list twice and just receives the same value
            // twice.
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();

            if ((d as DrawingSheet_V2)?.SelectedCell != null)
                children?.Add((d as DrawingSheet_V2)?.SelectedCell);

            foreach (var child in children)
            {
                // Background is written both to the cell's own property and to its view model, so
                // it shows at once and is also part of the saved data.
                DrawingSheetCell.SetCellBackground(child, e.NewValue as Brush);
                (child.DataContext as DrawingSheetCellViewModel).Backgroud = e.NewValue as Brush;
            }
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        /// <summary>
        /// 单元格文字色
        /// </summary>
        public static Brush GetCellForeground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(CellForegroundProperty);
        }

        public static void SetCellForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(CellForegroundProperty, value);
        }

        private static void OnCellForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();
            if ((d as DrawingSheet_V2)?.SelectedCell != null)
                children?.Add((d as DrawingSheet_V2)?.SelectedCell);

            foreach (var child in children)
            {
                // As with the background, the foreground goes both to the cell and to its view
                // model.
                DrawingSheetCell.SetCellForeground(child, e.NewValue as Brush);
                (child.DataContext as DrawingSheetCellViewModel).Foreground = e.NewValue as Brush;
            }
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        /// <summary>
        /// 表格字体
        /// </summary>
        public static FontFamily GetCellFontFamily(DependencyObject obj)
        {
            return (FontFamily)obj.GetValue(CellFontFamilyProperty);
        }

        public static void SetCellFontFamily(DependencyObject obj, FontFamily value)
        {
            obj.SetValue(CellFontFamilyProperty, value);
        }

        private static void OnCellFontFamilyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();
            if ((d as DrawingSheet_V2)?.SelectedCell != null)
                children?.Add((d as DrawingSheet_V2)?.SelectedCell);

            // Font family is only written to the view model; no property on the cell itself is set
            // here.
            children?.ForEach(p => { (p.DataContext as DrawingSheetCellViewModel).FontFamily = e.NewValue as FontFamily; });
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        /// <summary>
        /// 表格字体大小
        /// </summary>
        public static double GetCellFontSize(DependencyObject obj)
        {
            return (double)obj.GetValue(CellFontSizeProperty);
        }

        public static void SetCellFontSize(DependencyObject obj, double value)
        {
            obj.SetValue(CellFontSizeProperty, value);
        }

        private static void OnCellFontSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();
            if ((d as DrawingSheet_V2)?.SelectedCell != null)
                children?.Add((d as DrawingSheet_V2)?.SelectedCell);

            // The new value is unboxed as a double, which the registered property type guarantees.
            children?.ForEach(p => { (p.DataContext as DrawingSheetCellViewModel).FontSize = (double)e.NewValue; });
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        /// <summary>
        /// 表格行间距
        /// </summary>
        public static double GetCellLineHeight(DependencyObject obj)
        {
            return (double)obj.GetValue(CellLineHeightProperty);
        }

        public static void SetCellLineHeight(DependencyObject obj, double value)
        {
            obj.SetValue(CellLineHeightProperty, value);
        }

        private static void OnCellLineHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();
            if ((d as DrawingSheet_V2)?.SelectedCell != null)
                children?.Add((d as DrawingSheet_V2)?.SelectedCell);

            children?.ForEach(p => { (p.DataContext as DrawingSheetCellViewModel).LineHeight = (double)e.NewValue; });
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        /// <summary>
        /// 表格水平对齐
        /// </summary>
        public static TextAlignment GetCellHorizontalAlignment(DependencyObject obj)
        {
            return (TextAlignment)obj.GetValue(CellHorizontalAlignmentProperty);
        }

        public static void SetCellHorizontalAlignment(DependencyObject obj, TextAlignment value)
        {
            obj.SetValue(CellHorizontalAlignmentProperty, value);
        }

        private static void OnCellHorizontalAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();
            if ((d as DrawingSheet_V2)?.SelectedCell != null)
                children?.Add((d as DrawingSheet_V2)?.SelectedCell);

            // The alignment value is copied as is to each targeted view model.
            children?.ForEach(p => { (p.DataContext as DrawingSheetCellViewModel).HorizontalAlignment = (TextAlignment)e.NewValue; });
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        /// <summary>
        /// 表格的透明度
        /// </summary>
        public static double GetCellTextOpacity(DependencyObject obj)
        {
            return (double)obj.GetValue(CellTextOpacityProperty);
        }

        public static void SetCellTextOpacity(DependencyObject obj, double value)
        {
            obj.SetValue(CellTextOpacityProperty, value);
        }

        private static void OnCellTextOpacityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();
            if ((d as DrawingSheet_V2)?.SelectedCell != null)
                children?.Add((d as DrawingSheet_V2)?.SelectedCell);

            // The default is 100.0, and the value is passed to each view model unchanged, with no
            // scaling or range check here.
            children?.ForEach(p => { (p.DataContext as DrawingSheetCellViewModel).TextOpacity = (double)e.NewValue; });
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        /// <summary>
        /// 表格字体粗幼
        /// </summary>
        public static FontWeight GetCellFontWeight(DependencyObject obj)
        {
            return (FontWeight)obj.GetValue(CellFontWeightProperty);
        }

        public static void SetCellFontWeight(DependencyObject obj, FontWeight value)
        {
            obj.SetValue(CellFontWeightProperty, value);
        }

        private static void OnCellFontWeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();
            if ((d as DrawingSheet_V2)?.SelectedCell != null)
                children?.Add((d as DrawingSheet_V2)?.SelectedCell);

            children?.ForEach(p => { (p.DataContext as DrawingSheetCellViewModel).FontWeight = (FontWeight)e.NewValue; });
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        /// <summary>
        /// 表格字体倾斜
        /// </summary>
        public static FontStyle GetCellFontStyle(DependencyObject obj)
        {
            return (FontStyle)obj.GetValue(CellFontStyleProperty);
        }

        public static void SetCellFontStyle(DependencyObject obj, FontStyle value)
        {
            obj.SetValue(CellFontStyleProperty, value);
        }

        private static void OnCellFontStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();
            if ((d as DrawingSheet_V2)?.SelectedCell != null)
                children?.Add((d as DrawingSheet_V2)?.SelectedCell);

            children?.ForEach(p => { (p.DataContext as DrawingSheetCellViewModel).FontStyle = (FontStyle)e.NewValue; });
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        /// <summary>
        /// 表格字体样式
        /// </summary>
        public static TextDecorationCollection GetCellTextDecorations(DependencyObject obj)
        {
            return (TextDecorationCollection)obj.GetValue(CellTextDecorationsProperty);
        }

        public static void SetCellTextDecorations(DependencyObject obj, TextDecorationCollection value)
        {
            obj.SetValue(CellTextDecorationsProperty, value);
        }

        private static void OnCellTextDecorationsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();
            if ((d as DrawingSheet_V2)?.SelectedCell != null)
                children?.Add((d as DrawingSheet_V2)?.SelectedCell);

            // Null is the default for decorations and is passed through as is, so setting null
            // clears decorations on the targeted view models.
            children?.ForEach(p => { (p.DataContext as DrawingSheetCellViewModel).TextDecorations = (TextDecorationCollection)e.NewValue; });
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        #endregion PropertyBrowser

        /// <summary>
        /// Holds the cells of the latest selection, rebuilt on each left button release. The
        /// default value is one list created at registration and shared by every instance until
        /// ChildrenCell is assigned.
        /// </summary>
        private static readonly DependencyProperty ChildrenCellProperty =
    DependencyProperty.Register("ChildrenCell", typeof(List<DrawingSheetCell>), typeof(DrawingSheet_V2),
        new PropertyMetadata(new List<DrawingSheetCell>()));

        public static List<DrawingSheetCell> GetChildrenCell(DependencyObject obj)
        {
            return (List<DrawingSheetCell>)obj.GetValue(ChildrenCellProperty);
        }

        public static void SetChildrenCell(DependencyObject obj, List<DrawingSheetCell> value)
        {
            obj.SetValue(ChildrenCellProperty, value);
        }

        public List<DrawingSheetCell> ChildrenCell
        {
            get
            {
                return GetChildrenCell(this);
            }
            set
            {
                SetChildrenCell(this, value);
            }
        }

        /// <summary>
        /// Cell last chosen by a single selection, and the anchor of range selection. Context-menu
        /// actions work relative to it. Deleting its row or column does not clear it, which is why
        /// the enablement checks test that bg still contains it.
        /// </summary>
        public DrawingSheetCell SelectedCell { get; private set; }

        public DrawingSheet_V2()
        {
            // InitializeComponent must run first, so that bg, mask and bd exist before anything
            // below or any property callback uses them.
            InitializeComponent();

            //初始化
            Layer = new LayerManager();

            // The menu is built once. Its item order is fixed, because Ret_Opened and
            // CanAddRowColumn address items by index.
            this.ContextMenu = GenContextMenu();

            mask.DataContext = Layer;

            this.Loaded += (s, e) =>
            {
                // Registration happens on every Loaded and is removed on Unloaded, so the sheet
                // only receives messages with the token "DrawingSheet_V2" while it is in the
                // visual tree.
                Messenger.Default.Register<string>(this, "DrawingSheet_V2", HandleMessage);
            };

            this.Unloaded += (s, e) =>
            {
                Messenger.Default.Unregister(this);
            };
        }

        /// <summary>
        /// Item positions matter: 0 is merge, 1 is split, 2 to 5 are the four insert commands, 6 is
        /// delete row and 7 is delete column. Ret_Opened and CanAddRowColumn enable items by these
        /// indexes, so adding or reordering items here must be matched there.
        /// </summary>
        private ContextMenu GenContextMenu()
        {
            var ret = new ContextMenu();

            var item = new MenuItem { Header = "合并单元格" };
            item.Click += MergeCell;
            ret.Items.Add(item);

            item = new MenuItem { Header = "拆分单元格" };
            item.Click += DeMergeCell;
            ret.Items.Add(item);

            item = new MenuItem { Header = "在下方增加一行" };
            item.Click += AddRowBelow;
            ret.Items.Add(item);

            item = new MenuItem { Header = "在上方增加一行" };
            item.Click += AddRowAbove;
            ret.Items.Add(item);

            item = new MenuItem { Header = "在左边增加一列" };
            item.Click += AddColumnLeft;
            ret.Items.Add(item);

            item = new MenuItem { Header = "在右边增加一列" };
            item.Click += AddColumnRight;
            ret.Items.Add(item);

            item = new MenuItem { Header = "删除该行" };
            item.Click += DeleteRow;
            ret.Items.Add(item);

            item = new MenuItem { Header = "删除该列" };
            item.Click += DeleteColumn;
            ret.Items.Add(item);

            ret.Opened += Ret_Opened;
            return ret;
        }

        /// <summary>
        /// Runs each time the menu opens and recomputes every item's enabled state from the current
        /// grid and selection before the menu shows.
        /// </summary>
        private void Ret_Opened(object sender, RoutedEventArgs e)
        {
            var item = this.ContextMenu.Items[6] as MenuItem;
            CanDeleteRow(item);

            item = this.ContextMenu.Items[7] as MenuItem;
            CanDeleteCloumn(item);

            CanAddRowColumn();

            item = this.ContextMenu.Items[0] as MenuItem;
            CanMerge(item);

            item = this.ContextMenu.Items[1] as MenuItem;
            CanDeMerge(item);
        }

        private void CanMerge(MenuItem item)
        {
            // Merging needs at least two range-selected cells. With no drag selection the count is
            // at most one and the item is disabled. If bg is null, the chain yields null, and null
            // > 1 is false.
            item.IsEnabled = bg?.Children?.OfType<DrawingSheetCell>().Count(p => p.MultiSelect) > 1;
        }

        private void CanDeMerge(MenuItem item)
        {
            bool enabled = false;
            var currentCell = SelectedCell;
            // Splitting is offered only when the selected cell belongs to a merge group with more
            // than one member. MergeCell marks the master with itself as MergedBy, so a merge of
            // two cells gives two cells sharing MergedBy.
            if (currentCell.IsMerged && bg.Children.OfType<DrawingSheetCell>().Where(p => p.IsMerged && p.MergedBy == currentCell.MergedBy).Count() > 1)
            {
                enabled = true;
            }
            item.IsEnabled = enabled;
        }

        private void CanAddRowColumn()
        {
            bool enabled = false;
            // Inserting needs a selected cell that is still in the grid. After a delete,
            // SelectedCell can still refer to a removed cell, and Contains filters that case out.
            var cells = bg.Children.OfType<DrawingSheetCell>();
            if (SelectedCell != null && cells.Contains(SelectedCell))
            {
                enabled = true;
            }
            // Indexes 2 through 5 are the four insert items, in the order GenContextMenu adds
            // them.
            for (int i = 2; i < 6; i++)
            {
                (this.ContextMenu.Items[i] as MenuItem).IsEnabled = enabled;
            }
        }

        private void CanDeleteCloumn(MenuItem item)
        {
            // A table keeps at least one column; DeleteColumn checks the same condition before it
            // acts.
            if (bg.ColumnDefinitions.Count == 1)
            {
                item.IsEnabled = false;
                return;
            }
            var cells = bg.Children.OfType<DrawingSheetCell>();
            if (SelectedCell != null && cells.Contains(SelectedCell))
            {
                item.IsEnabled = true;
                return;
            }
            item.IsEnabled = false;
        }

        private void CanDeleteRow(MenuItem item)
        {
            // Same rule as for columns: the last remaining row cannot be deleted, and a selected
            // cell that is no longer in bg disables the item.
            if (bg.RowDefinitions.Count == 1)
            {
                item.IsEnabled = false;
                return;
            }
            var cells = bg.Children.OfType<DrawingSheetCell>();
            if (SelectedCell != null && cells.Contains(SelectedCell))
            {
                item.IsEnabled = true;
                return;
            }
            item.IsEnabled = false;
        }

        private void HandleMessage(string command)
        {
        }

        /// <summary>
        /// Must be called before Column and Row are first set. The initial AddColumn and AddRow
        /// calls read this list for sizes, content and spans, and AddRow clears it afterwards.
        /// </summary>
        public void SetCellsData(List<DrawingSheetCellViewModel> data)
        {
            _initialData = data;
        }

        /// <summary>
        /// Publishes the current selection in ChildrenCell as a new list: every cell with
        /// MultiSelect set, followed by SelectedCell.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            var cells = bg.Children.OfType<DrawingSheetCell>().Where(p => p.MultiSelect).ToList();
            cells.Add(SelectedCell);
            ChildrenCell = cells;
            base.OnPreviewMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Order matters here. The column's cells are removed, cells merged by a removed master are
        /// released, remaining cells with a higher column index move one to the left, and only then
        /// are the ColumnDefinition and the Column count lowered.
        /// </summary>
        private void DeleteColumn(object sender, RoutedEventArgs e)
        {
            //删除前，检查当前列是否仅剩余一列，如果是的话，则不进行任何操作
            if (bg.ColumnDefinitions.Count == 1)
                return;

            if (SelectedCell != null)
            {
                var column = SelectedCell.Column;
                //首先清除当前列的单元格
                var items = bg.Children.OfType<DrawingSheetCell>().Where(p => p.Column == column).ToList();
                //清除掉合并的单元格
                var cells = bg.Children.OfType<DrawingSheetCell>().Where(p => items.Contains(p.MergedBy) && p.IsMerged);
                foreach (var item in items)
                {
                    bg.Children.Remove(item);
                }
                // cells is a deferred query, so it runs here, after the removals, and scans only
                // the remaining children for cells whose MergedBy is one of the removed ones.
                foreach (var cell in cells)
                {
                    cell.IsMerged = false;
                    cell.MergedBy = null;
                }

                //再将后续的单元格的Column索引减一
                ReOrderCells(0, 0, column, -1);

                // Example: with 4 columns and column 1 deleted, cells in columns 2 and 3 are now 1
                // and 2. Definition 1 goes, and SetColumn(3) makes OnColumnChanged set the table's
                // Columns to 3 and the parent's MinWidth to 120.
                bg.ColumnDefinitions.RemoveAt(column);

                //更改数据中的列数
                SetColumn(this, bg.ColumnDefinitions.Count);

                SaveSheetData();
            }
        }

        /// <summary>
        /// Mirrors DeleteColumn along rows. Example: with 5 rows and the last row (index 4)
        /// deleted, no cell shifts, definition 4 is removed, and SetRow(4) sets the table's Rows to
        /// 4 and the parent's MinHeight to 160.
        /// </summary>
        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            //删除前，检查当前行是否仅剩余一行，如果是的话，则不进行任何操作
            if (bg.RowDefinitions.Count == 1)
                return;

            if (SelectedCell != null)
            {
                var row = SelectedCell.Row;
                //首先清除当前行的单元格
                var items = bg.Children.OfType<DrawingSheetCell>().Where(p => p.Row == row).ToList();
                //清除掉合并的单元格
                var cells = bg.Children.OfType<DrawingSheetCell>().Where(p => items.Contains(p.MergedBy) && p.IsMerged);
                foreach (var item in items)
                {
                    bg.Children.Remove(item);
                }
                foreach (var cell in cells)
                {
                    cell.IsMerged = false;
                    cell.MergedBy = null;
                }

                //再将后续的单元格的Row索引减一
                ReOrderCells(row, -1, 0, 0);

                bg.RowDefinitions.RemoveAt(row);

                //更改数据中的行数
                SetRow(this, bg.RowDefinitions.Count);
                SaveSheetData();
            }
        }

        /// <summary>
        /// Inserts rowCount Auto-height row definitions at index at, each with a minimum height.
        /// With GenCell it also shifts existing cells down, creates cells for every column,
        /// restores stored merges and adds splitters.
        /// </summary>
        private void AddRow(int at, int rowCount, bool GenCell = false)
        {
            for (int i = 0; i < rowCount; i++)
            {
                // The stored height is looked up at column 0 and row i, the position within the
                // inserted block. In the initial build at is 0, so i is also the absolute row.
                var initialData = _initialData?.Find(x => x.Column == 0 && x.Row == i);
                if (initialData == null)
                {
                    bg.RowDefinitions.Insert(at + i, new RowDefinition { Height = GridLength.Auto, MinHeight = 40 });
                }
                else
                {
                    // Stored height to minimum height: 0 or NaN gives 40, a stored 39 is used as
                    // is, and any other value gets one added, so a stored 59 gives MinHeight 60.
                    // Rows stay Auto, so content can still make them taller.
                    if (initialData.Height == 0 || double.IsNaN(initialData.Height))
                        bg.RowDefinitions.Insert(at + i, new RowDefinition { Height = GridLength.Auto, MinHeight = 40 });
                    else if (initialData.Height == 39) //如果只差一个像素，则此处为错误数据，直接赋值
                    {
                        bg.RowDefinitions.Insert(at + i, new RowDefinition { Height = GridLength.Auto, MinHeight = initialData.Height });
                    }
                    else
                    {
                        bg.RowDefinitions.Insert(at + i, new RowDefinition { Height = GridLength.Auto, MinHeight = initialData.Height + 1 });
                    }
                }
            }

            if (GenCell)
            {
                //为了保持不是数组和之前书写一致性将其转换为控制编号
                ReOrderCells(at, rowCount, 0, 0);

                // Reads the Column property, so Column must already be set. If Row is set first on
                // a new sheet, GetColumn returns 0 and no cells are created.
                var coluCount = GetColumn(this);

                for (int i = 0; i < coluCount; i++)
                {
                    for (int j = 0; j < rowCount; j++)
                    {
                        var ret = new DrawingSheetCell();
                        DrawingSheetCellViewModel cellViewModel = null;
                        if (_initialData != null)
                        {
                            // Stored data is matched by column i and by row j, the position within
                            // the inserted block, like the height lookup above.
                            cellViewModel = _initialData.Find(x => x.Column == i && x.Row == j);
                        }
                        if (cellViewModel == null)
                        {
                            // Fresh cells get view model Row at + j and a size of 50 by 100.
                            // Restored ones keep their stored values, except that a NaN height or
                            // width becomes 40.
                            cellViewModel = new DrawingSheetCellViewModel { Row = at + j, Column = i, Height = 50, Width = 100 };
                        }
                        else
                        {
                            if (double.IsNaN(cellViewModel.Height))
                                cellViewModel.Height = 40;
                            if (double.IsNaN(cellViewModel.Width))
                                cellViewModel.Width = 40;
                        }
                        // The view model keeps a reference to its cell in Element, which
                        // RecoverMergeCells uses to reach other cells. Each CellChanged from the
                        // view model schedules a save.
                        cellViewModel.Element = ret;
                        cellViewModel.CellChanged += DrawingSheetCell_CellChanged;

                        ret.DataContext = cellViewModel;
                        bg.Children.Add(ret);

                        // These handlers drive selection. Child_SingleSelected resets the
                        // selection to this cell, Child_SingleSelectedUpdated only sets
                        // SelectedCell and focus, and Child_SelectMove extends a range from
                        // SelectedCell to this cell.
                        ret.SingleSelected += Child_SingleSelected;
                        ret.SingleSelectedUpdated += Child_SingleSelectedUpdated;
                        ret.SelectMove += Child_SelectMove;
                    }
                }

                // Merges can only be restored once all cells exist, because each span marks other
                // cells through their Element. Clearing the list makes later inserts use default
                // sizes.
                if (_initialData != null)
                {
                    RecoverMergeCells(_initialData);
                    _initialData = null;
                }

                //重置分割条
                SetSplitters();
            }
        }

        /// <summary>
        /// Every view model change lands here. SaveSheetData debounces, so a burst of edits gives
        /// one save.
        /// </summary>
        private void DrawingSheetCell_CellChanged(DrawingSheetCellViewModel obj)
        {
            SaveSheetData();
        }

        /// <summary>
        /// For each cell that is not itself marked merged and has a span above 1, marks every cell
        /// in its span, itself included, as merged by it, then lifts it above the others with a new
        /// z-index. Example: a cell at row 1, column 2 with RowSpan 2 and ColumnSpan 3 marks rows 1
        /// to 2 and columns 2 to 4, six cells.
        /// </summary>
        private void RecoverMergeCells(List<DrawingSheetCellViewModel> initialData)
        {
            foreach (var item in bg.Children.OfType<DrawingSheetCell>().ToList())
            {
                var data = item.DataContext as DrawingSheetCellViewModel;
                // The check runs per item while marking goes on, so a cell already marked by an
                // earlier master is skipped even if its own stored spans are above 1.
                if (item.IsMerged)
                    continue;
                if (data.RowSpan <= 1 && data.ColumnSpan <= 1)
                    continue;
                for (int i = data.Row; i < data.Row + data.RowSpan; i++)
                {
                    for (int j = data.Column; j < data.Column + data.ColumnSpan; j++)
                    {
                        // Cells are found through the stored data list and reached through
                        // Element, which AddRow assigned to each stored entry it used.
                        var cellVM = initialData.Find(x => x.Row == i && x.Column == j);
                        if (cellVM != null)
                        {
                            cellVM.Element.IsMerged = true;
                            cellVM.Element.MergedBy = data.Element;
                        }
                    }
                }

                Layer.Add();
                Panel.SetZIndex(data.Element, Layer.ZIndex);
            }
        }

        /// <summary>
        /// Inserts count column definitions at index at, each with a minimum width. With GenCell it
        /// also shifts existing cells right and creates one cell per row in each new column. Unlike
        /// AddRow, it restores no merges and reads no stored data for the new cells.
        /// </summary>
        private void AddColumn(int at, int count, bool GenCell = false)
        {
            for (int i = 0; i < count; i++)
            {
                // The width comes from the row 0 cell of column i. A missing entry or NaN gives
                // 40, 39 is kept, and any other value gets one added, so 99 becomes 100.
                // Definitions keep their default star width, so only the minimum is set.
                var initialData = _initialData?.Find(x => x.Column == i && x.Row == 0);
                if (initialData == null || double.IsNaN(initialData.Width))
                {
                    bg.ColumnDefinitions.Insert(at + i, new ColumnDefinition { MinWidth = 40 });
                }
                else if (initialData.Width == 39) //如果只差一个像素，则此处为错误数据，直接赋值
                {
                    bg.ColumnDefinitions.Insert(at + i, new ColumnDefinition { MinWidth = initialData.Width });
                }
                else
                {
                    bg.ColumnDefinitions.Insert(at + i, new ColumnDefinition { MinWidth = initialData.Width + 1 });
                }
            }

            if (GenCell)
            {
                //为了保持不是数组和之前书写一致性将其转换为控制编号
                ReOrderCells(0, 0, at, count);

                //生成一行中多个列
                var rowCount = GetRow(this);
                // rowCount comes from the Row property, so each new column gets one cell per row
                // counted there.
                for (int i = 0; i < rowCount; i++)
                {
                    for (int j = 0; j < count; j++)
                    {
                        var cell = new DrawingSheetCell();
                        // New cells always get a size of 50 by 100 and start unmerged.
                        var ci = new DrawingSheetCellViewModel { Row = i, Column = at + j, Height = 50, Width = 100 };
                        ci.Element = cell;
                        ci.CellChanged += DrawingSheetCell_CellChanged;

                        cell.DataContext = ci;
                        bg.Children.Add(cell);

                        cell.SingleSelected += Child_SingleSelected;
                        cell.SingleSelectedUpdated += Child_SingleSelectedUpdated;
                        cell.SelectMove += Child_SelectMove;
                    }
                }

                //重置分割条
                SetSplitters();
            }
        }

        /// <summary>
        /// Column is raised before cells are built. That runs OnColumnChanged, which updates the
        /// bound table and the parent's minimum width. Example: with column 2 selected out of 4,
        /// Column becomes 5 and the new column goes in at index 3.
        /// </summary>
        private void AddColumnRight(object sender, RoutedEventArgs e)
        {
            if (SelectedCell != null)
            {
                SetColumn(this, GetColumn(this) + 1);
                AddColumn(SelectedCell.Column + 1, 1, true);
                SaveSheetData();
            }
        }

        /// <summary>
        /// Inserting at the selected column's own index pushes it and every column to its right one
        /// step, so the new column appears on its left.
        /// </summary>
        private void AddColumnLeft(object sender, RoutedEventArgs e)
        {
            if (SelectedCell != null)
            {
                SetColumn(this, GetColumn(this) + 1);
                AddColumn(SelectedCell.Column, 1, true);
                SaveSheetData();
            }
        }

        /// <summary>
        /// Row counterpart: Row goes up first, then AddRow inserts at the selected row's index and
        /// moves that row down one.
        /// </summary>
        private void AddRowAbove(object sender, RoutedEventArgs e)
        {
            if (SelectedCell != null)
            {
                SetRow(this, GetRow(this) + 1);
                AddRow(SelectedCell.Row, 1, true);
                SaveSheetData();
            }
        }

        /// <summary>
        /// Inserting at Row + 1 puts the new row right below the selection. With the last row
        /// selected, that index equals the old row count, so the row is appended.
        /// </summary>
        private void AddRowBelow(object sender, RoutedEventArgs e)
        {
            if (SelectedCell != null)
            {
                SetRow(this, GetRow(this) + 1);
                AddRow(SelectedCell.Row + 1, 1, true);
                SaveSheetData();
            }
        }

        /// <summary>
        /// Releases the whole merge group of the selected cell: every cell sharing its MergedBy
        /// gets spans of 1 and loses its merge marks. Nothing changes when the selected cell is not
        /// merged.
        /// </summary>
        private void DeMergeCell(object sender, RoutedEventArgs e)
        {
            var currentCell = SelectedCell;
            if (currentCell.IsMerged)
            {
                var children = bg.Children.OfType<DrawingSheetCell>().Where(p => p.IsMerged && p.MergedBy == currentCell.MergedBy).ToList();
                foreach (var child in children)
                {
                    var ci = child.DataContext as DrawingSheetCellViewModel;
                    if (ci != null)
                    {
                        ci.RowSpan = 1;
                        ci.ColumnSpan = 1;
                    }
                    child.IsMerged = false;
                    child.MergedBy = null;
                }
                SaveSheetData();
            }
        }

        /// <summary>
        /// Works only on the rectangle that GroupSelect stored in ssm. The master cell merges with
        /// those spans and a new z-index, then each cell in the rectangle, master included, is
        /// marked as merged by it. Example: a drag from row 1, column 1 to row 2, column 3 gives a
        /// master at (1, 1), RowSpan 2, ColumnSpan 3 and six marked cells.
        /// </summary>
        private void MergeCell(object sender, RoutedEventArgs e)
        {
            Layer.Add();
            ssm.Cell?.Merge(ssm.RowSpan, ssm.ColumnSpan, Layer.ZIndex);

            //设置合并单元格
            var ColumnSpan = ssm.ColumnSpan;
            var RowSpan = ssm.RowSpan;

            var list = bg.Children.OfType<DrawingSheetCell>();
            if (list == null || ssm.Cell == null)
                return;

            for (int i = 0; i < ColumnSpan; i++)
            {
                for (int j = 0; j < RowSpan; j++)
                {
                    // Cells are matched by their Row and Column properties. GroupSelect builds the
                    // rectangle from existing cells.
                    var cell = list.FirstOrDefault(p => p.Row == ssm.Cell.Row + j && p.Column == ssm.Cell.Column + i);
                    cell.IsMerged = true;
                    cell.MergedBy = ssm.Cell;
                }
            }

            // Reselecting the master clears the range flags, hides the mask and sets ssm.Cell to
            // null, so choosing Merge again without a new drag merges nothing.
            Child_SingleSelected(ssm.Cell);
            SaveSheetData();
        }

        /// <summary>
        /// Shifts cell indexes at or after a given row or column. Only the sign of each offset is
        /// used: positive adds 1 to every index at or past the given one, negative subtracts 1, and
        /// zero leaves that axis alone. Both axes can move in one call.
        /// </summary>
        private void ReOrderCells(int rowIndex, int rowOffset, int columnIndex, int columnOffset)
        {
            if (rowOffset > 0)
            {
                foreach (var child in bg.Children.OfType<DrawingSheetCell>().Where(p => p.Row >= rowIndex))
                {
                    child.Row += 1;
                }
            }
            if (columnOffset > 0)
            {
                foreach (var child in bg.Children.OfType<DrawingSheetCell>().Where(p => p.Column >= columnIndex))
                {
                    child.Column += 1;
                }
            }

            if (rowOffset < 0)
            {
                foreach (var child in bg.Children.OfType<DrawingSheetCell>().Where(p => p.Row >= rowIndex))
                {
                    child.Row -= 1;
                }
            }
            if (columnOffset < 0)
            {
                foreach (var child in bg.Children.OfType<DrawingSheetCell>().Where(p => p.Column >= columnIndex))
                {
                    child.Column -= 1;
                }
            }
        }

        /// <summary>
        /// Adds one GridSplitter per inner row boundary and one per inner column boundary. For
        /// example, 3 rows and 4 columns give 2 row splitters spanning all columns and 3 column
        /// splitters spanning all rows. Each splitter keeps its definition in Tag for the drag
        /// handlers.
        /// </summary>
        private void SetSplitters()
        {
            var count = bg.RowDefinitions.Count - 1;
            for (int i = 0; i < count; i++) //因为最有一行不需要分割条，所以将行数减一
            {
                GridSplitter splitter = new GridSplitter
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Bottom,
                    ResizeDirection = GridResizeDirection.Rows,
                };
                Grid.SetColumnSpan(splitter, bg.ColumnDefinitions.Count);
                Grid.SetRow(splitter, i);
                // Tag holds the definition itself rather than an index, so the drag handlers find
                // its current index with IndexOf even after rows were inserted or removed.
                splitter.Tag = bg.RowDefinitions[i];

                splitter.DragStarted += Splitter_DragStarted;
                splitter.DragCompleted += Splitter_DragCompleted;
                bg.Children.Add(splitter);
            }

            count = bg.ColumnDefinitions.Count - 1;
            for (int i = 0; i < count; i++) //因为最右侧一列不需要分割条，所以将列数减一
            {
                GridSplitter splitter = new GridSplitter
                {
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    ResizeDirection = GridResizeDirection.Columns,
                };
                Grid.SetRowSpan(splitter, bg.RowDefinitions.Count);
                Grid.SetColumn(splitter, i);
                splitter.Tag = bg.ColumnDefinitions[i];

                splitter.DragStarted += Splitter_ColDragStarted;
                splitter.DragCompleted += Splitter_ColDragCompleted;
                bg.Children.Add(splitter);
            }
        }

        /// <summary>
        /// Turns the Auto row into a fixed height equal to what it shows now and sets its minimum
        /// back to 40, so the splitter drags a pixel value and the row can shrink down to 40.
        /// </summary>
        private void Splitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            var def = (sender as GridSplitter).Tag as RowDefinition;
            def.MinHeight = 40;
            def.Height = new GridLength(def.ActualHeight);
        }

        /// <summary>
        /// After the drag, each cell whose view model row equals this definition's current index
        /// takes the row's rendered height, and a save is scheduled.
        /// </summary>
        private void Splitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            var def = (sender as GridSplitter).Tag as RowDefinition;
            foreach (var child in bg.Children.OfType<DrawingSheetCell>())
            {
                var data = child.DataContext as DrawingSheetCellViewModel;
                if (data != null && data.Row == bg.RowDefinitions.IndexOf(def))
                {
                    data.Height = def.ActualHeight;
                }
            }

            SaveSheetData();
        }

        private void Splitter_ColDragStarted(object sender, DragStartedEventArgs e)
        {
            var def = (sender as GridSplitter).Tag as ColumnDefinition;
            def.MinWidth = 40;
            def.Width = new GridLength(def.ActualWidth);
        }

        /// <summary>
        /// The dragged column's cells take its new rendered width, and cells in the next column
        /// lose the same amount. Example: cells at 100 in a column now 130 wide give d = 30, so
        /// next-column cells at 100 become 70. d is set during the loop, so a next-column cell
        /// reached before any cell of the dragged column uses the d found so far, starting at 0.
        /// </summary>
        private void Splitter_ColDragCompleted(object sender, DragCompletedEventArgs e)
        {
            var def = (sender as GridSplitter).Tag as ColumnDefinition;
            double d = 0;
            foreach (var child in bg.Children.OfType<DrawingSheetCell>())
            {
                var data = child.DataContext as DrawingSheetCellViewModel;
                if (data != null)
                {
                    if (data.Column == bg.ColumnDefinitions.IndexOf(def))
                    {
                        d = def.ActualWidth - data.Width;
                        data.Width = def.ActualWidth;
                    }

                    if (data.Column == bg.ColumnDefinitions.IndexOf(def) + 1)
                    {
                        data.Width -= d;
                    }
                }
            }

            SaveSheetData();
        }

        /// <summary>
        /// Sets selection and focus only; unlike Child_SingleSelected, it leaves range flags and
        /// the other cells' selected state alone.
        /// </summary>
        private void Child_SingleSelectedUpdated(DrawingSheetCell cell)
        {
            this.SelectedCell = cell;
            SelectedCell.Focus();
        }

        /// <summary>
        /// Resets to a single selection. Only the given cell is marked selected, group selection
        /// and text editing are turned off for all cells, ssm is emptied and the mask is hidden.
        /// </summary>
        private void Child_SingleSelected(DrawingSheetCell cell)
        {
            var children = bg.Children.OfType<DrawingSheetCell>();
            ssm.Cell = null;
            foreach (var child in children)
            {
                if (!child.Equals(cell))
                {
                    DrawingSheetCell.SetSheetSelected(child, false);
                }
                else
                {
                    DrawingSheetCell.SetSheetSelected(child, true);
                }
                DrawingSheetCell.SetSheetGroupSelected(child, false);
                child.IsEditable = false; //单击状态下，所有子项文本均不可编辑
            }
            this.SelectedCell = cell;
            mask.Visibility = Visibility.Hidden;

            SelectedCell.Focus();
        }

        /// <summary>
        /// The range runs from the anchor SelectedCell to the cell that raised SelectMove. Nothing
        /// happens over the anchor itself or without an anchor, and SelectedCell stays the anchor.
        /// </summary>
        private void Child_SelectMove(DrawingSheetCell cell)
        {
            if (this.SelectedCell == cell || this.SelectedCell == null)
                return;

            GroupSelect(cell, SelectedCell);
        }

        /// <summary>
        /// 从cell单元格到selectedCell单元格的区域选择
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="selectedCell"></param>
        private void GroupSelect(DrawingSheetCell cell, DrawingSheetCell selectedCell)
        {
            mask.Focus();
            //根据cell和this.SelectedCell求取的外接矩阵作为所选择的范围
            var Right = Math.Max(cell.Column, selectedCell.Column);
            // The bounding rectangle of the two cells is the first range. Example: anchor at row
            // 3, column 2 and cell at row 1, column 1 give Left 1, Right 2, Top 1, Bottom 3, a
            // block of 3 rows by 2 columns.
            var Left = Math.Min(cell.Column, selectedCell.Column);
            var Top = Math.Min(cell.Row, selectedCell.Row);
            var Bottom = Math.Max(cell.Row, selectedCell.Row);

            var result = bg.Children.OfType<DrawingSheetCell>()
                .Where(p => p.Column >= Left && p.Column <= Right && p.Row >= Top && p.Row <= Bottom);
            //如果选择范围包括合并单元格的主单元格，那么范围向左上方向增大
            //如果选择范围包括合并单元格的从属单元格，那么范围向右下方向增大
            foreach (var child in result.Where(p => p.IsMerged).Select(p => p.MergedBy).ToList())
            {
                // Each merge master of a merged cell in the first rectangle widens it to cover the
                // master's full span. Example: a master at row 0, column 0 spanning 2 by 2 and
                // reaching into the block sets Top and Left to 0. Only one widening pass is made,
                // so a merge reached only through the widened block does not widen it further.
                Right = Math.Max(Right, child.Column + child.ColumnSpan - 1);
                Left = Math.Min(Left, child.Column);
                Bottom = Math.Max(Bottom, child.Row + child.RowSpan - 1);
                Top = Math.Min(Top, child.Row);
            }
            result = bg.Children.OfType<DrawingSheetCell>()
                .Where(p => p.Column >= Left && p.Column <= Right && p.Row >= Top && p.Row <= Bottom);

            var r = bg.Children.OfType<DrawingSheetCell>().Except(result);
            // The top-left cell of the final rectangle becomes ssm.Cell, and the spans are the
            // rectangle's size. For the example above they are 3 rows and 2 columns.
            ssm.Cell = result.FirstOrDefault(p => p.Row == Top && p.Column == Left);
            ssm.ColumnSpan = (Right - Left) + 1;
            ssm.RowSpan = (Bottom - Top) + 1;

            // The mask covers the same grid area as the rectangle. It is only made visible when
            // more than one cell is inside.
            Grid.SetColumn(mask, ssm.Cell.Column);
            Grid.SetRow(mask, ssm.Cell.Row);
            Grid.SetColumnSpan(mask, ssm.ColumnSpan);
            Grid.SetRowSpan(mask, ssm.RowSpan);

            if (result.Count() > 1)
                mask.Visibility = Visibility.Visible;

            // MultiSelect is rewritten for every cell, false outside the rectangle and true
            // inside. The style callbacks and the merge menu item read these flags.
            foreach (var child in r)
            {
                child.MultiSelect = false;
            }
            foreach (var child in result)
            {
                child.MultiSelect = true;
            }
        }

        /// <summary>
        /// Debounced save. It returns without scheduling when nothing handles DataChanged, when the
        /// control is not loaded, or when there is no selected DesignedItembase parent. Otherwise
        /// each call restarts a 500 ms one-shot timer, so calls at 0, 100 and 200 ms give one save
        /// at about 700 ms.
        /// </summary>
        private void SaveSheetData()
        {
            void OnTimerEvent(object s, ElapsedEventArgs e)
            {
                // The timer is stopped, disposed and cleared when it fires, so the next call
                // creates a fresh one. System.Timers.Timer raises Elapsed on a thread-pool thread,
                // so the save is invoked on the application dispatcher, where bg's children may be
                // read.
                _saveTimer?.Stop();
                _saveTimer?.Close();
                _saveTimer = null;

                // 在主线程中执行保存操作
                System.Windows.Application.Current.Dispatcher.Invoke(SaveSheetDataInternal);
            }

            if (DataChanged == null)
                return;
            if (!IsLoaded)
                return;

            try
            {
                //可能有些  DrawingSheet不在可打印的区域内，例如在模板编辑状态中,  此时不需要保存
                var parentItem = VisualHelper.FindParent<DesignedItembase>(this);
                // A missing parent counts as not selected and stops the save. An exception while
                // searching is only written to the console, and the save still goes ahead.
                if (parentItem?.IsSelected != true)
                    return;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            try
            {
                var timer = _saveTimer;
                if (timer == null)
                {
                    // AutoReset false makes the timer fire once per Start; Stop followed by Start
                    // restarts the full 500 ms countdown.
                    timer = new Timer(500) { AutoReset = false };
                    timer.Elapsed += OnTimerEvent;
                    _saveTimer = timer;
                }

                timer.Stop();
                timer.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine("保存表格数据出错：" + ex.Message);
            }
        }
        /// <summary>
        /// Pending save timer; null when no save is waiting.
        /// </summary>
        private Timer _saveTimer;

        /// <summary>
        /// Collects the view model of every cell in bg's child order, skipping splitters and cells
        /// without one, and passes the new list to the DataChanged handlers.
        /// </summary>
        private void SaveSheetDataInternal()
        {
            Console.WriteLine("保存表格数据...");
            var cells = new List<DrawingSheetCellViewModel>();
            foreach (var child in bg.Children.OfType<DrawingSheetCell>())
            {
                var data = child.DataContext as DrawingSheetCellViewModel;
                if (data != null)
                    cells.Add(data);
            }

            DataChanged?.Invoke(this, cells);
        }

        /// <summary>
        /// Receives the sheet and a new list of all cell view models after each debounced save.
        /// </summary>
        public event Action<DrawingSheet_V2, List<DrawingSheetCellViewModel>> DataChanged;

        /// <summary>
        /// On any size change of the grid, the rendered cell sizes go into the view models, a save
        /// is scheduled, and the parent item takes the grid's new height so it follows the table.
        /// </summary>
        private void bg_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetActualValueToModel();
            SaveSheetData();

            var parent = VisualHelper.FindParent<DesignedItembase>(this);
            if (parent != null)
            {
                parent.Height = e.NewSize.Height;
            }

            e.Handled = true;//一定要阻止向上级流转，否者将因为已流转布局变更行为，导致死循环。
        }

        /// <summary>
        /// Copies each cell's rendered width and height into its view model, overwriting stored
        /// sizes.
        /// </summary>
        private void SetActualValueToModel()
        {
            foreach (var child in bg.Children.OfType<DrawingSheetCell>())
            {
                var data = child.DataContext as DrawingSheetCellViewModel;
                if (data != null)
                {
                    data.Height = child.ActualHeight;
                    data.Width = child.ActualWidth;
                }
            }
        }

        /// <summary>
        /// Freezes bd at its current rendered size, pins it to the top left, and lowers the
        /// parent's minimum height to 20, so the parent can be resized without the table reflowing.
        /// EndMoving undoes the freeze and must follow.
        /// </summary>
        public void StartMoving()
        {
            (Parent as DesignedItembase).MinHeight = 20;
            bd.Width = bd.ActualWidth;
            bd.Height = bd.ActualHeight;
            bd.HorizontalAlignment = HorizontalAlignment.Left;
            bd.VerticalAlignment = VerticalAlignment.Top;
        }
        /// <summary>
        /// Spreads the height difference between this control and the frozen bd evenly over the
        /// rows' minimum heights, never going below 40, then lets bd stretch again. Example:
        /// control 300, bd 240, four rows: each minimum goes up by 15, so 40 becomes 55. With a
        /// control of 200 instead, each goes down by 10, and a 45 row stays at 40. The returned
        /// Size is always empty.
        /// </summary>
        public Size EndMoving()
        {
            var rows = bg.RowDefinitions.ToList();
            var hh = ActualHeight - bd.ActualHeight;
            var averageChange = hh / rows.Count;

            rows.ForEach(p =>
            {
                var h = p.MinHeight + averageChange;
                if (h < 40)
                    h = 40;
                p.MinHeight = h;
            });

            bd.Width = double.NaN;
            bd.Height = double.NaN;
            bd.HorizontalAlignment = HorizontalAlignment.Stretch;
            bd.VerticalAlignment = VerticalAlignment.Stretch;

            // UpdateLayout forces a layout pass so bg.ActualHeight reflects the new minimums. The
            // parent's minimum height is then raised if it is shorter than the table.
            UpdateLayout();

            var v = Parent as DesignedItembase;//此模板的实际值
            var actualHight = bg.ActualHeight;//重绘后的值
            if (v != null && v.ActualHeight < actualHight)
            {
                v.MinHeight = actualHight;
            }
            return new Size();
        }

        public static Brush GetCellBorder(DependencyObject obj)
        {
            return (Brush)obj.GetValue(CellBorderProperty);
        }

        public static void SetCellBorder(DependencyObject obj, Brush value)
        {
            obj.SetValue(CellBorderProperty, value);
        }

        /// <summary>
        /// Border brush for cells. Unlike the other style properties, a change applies to every
        /// cell in the grid, not just the selection, and is written both to the cell and to its
        /// view model.
        /// </summary>
        public static readonly DependencyProperty CellBorderProperty = DependencyProperty.Register("CellBorder", typeof(Brush), typeof(DrawingSheet_V2), new PropertyMetadata(Brushes.White, OnCellBorderChanged));

        private static void OnCellBorderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var children = (d as DrawingSheet_V2)?.bg?.Children.OfType<DrawingSheetCell>().ToList();

            foreach (var child in children)
            {
                DrawingSheetCell.SetCellBorder(child, e.NewValue as Brush);
                (child.DataContext as DrawingSheetCellViewModel).CellBorder = e.NewValue as Brush;
            }
            (d as DrawingSheet_V2)?.SaveSheetData();
        }

        /// <summary>
        /// The first change from 0 only inserts column definitions, with widths from stored data,
        /// and creates no cells; cells come when Row is set afterwards. Later changes write the
        /// count to the bound IDesignedTable and set the parent's minimum width to 40 per column,
        /// so 5 columns give 200.
        /// </summary>
        public static void OnColumnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((int)e.OldValue == 0)
            {
                (d as DrawingSheet_V2).AddColumn(0, (int)e.NewValue);
                return;
            }
            var sheet = d as DrawingSheet_V2;
            if (sheet != null)
            {
                var data = sheet.DataContext as IDesignedTable;
                if (data != null)
                {
                    data.Columns = (int)e.NewValue;
                    var sheetParent = sheet.Parent as DesignedItembase;
                    if (sheetParent != null)
                    {
                        sheetParent.MinWidth = data.Columns * 40d;
                    }
                }
            }
        }

        /// <summary>
        /// Number of columns. It must be set before Row on a new sheet so that the row build
        /// creates cells for every column.
        /// </summary>
        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.Register("Column", typeof(int), typeof(DrawingSheet_V2), new PropertyMetadata(0, OnColumnChanged));

        /// <summary>
        /// The first change from 0 builds rows and cells for all current columns, so Column must be
        /// set first. Later changes write the count to the bound IDesignedTable and set the
        /// parent's minimum height to 40 per row, so 6 rows give 240. Without an IDesignedTable
        /// data context, later changes do nothing.
        /// </summary>
        public static void OnRowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((int)e.OldValue == 0)
            {
                (d as DrawingSheet_V2).AddRow(0, (int)e.NewValue, true);
                return;
            }
            var sheet = d as DrawingSheet_V2;
            if (sheet != null)
            {
                var data = sheet.DataContext as IDesignedTable;
                if (data != null)
                {
                    data.Rows = (int)e.NewValue;
                    ((d as DrawingSheet_V2).Parent as DesignedItembase).MinHeight = (int)e.NewValue * 40;

                }
            }
        }

        public static int GetColumn(DependencyObject obj)
        {
            return (int)obj.GetValue(ColumnProperty);
        }

        public static void SetColumn(DependencyObject obj, int value)
        {
            obj.SetValue(ColumnProperty, value);
        }

        /// <summary>
        /// On load, freezing and then releasing bd fits the row minimums to the height the control
        /// was given, and raises the parent's minimum height if the table needs it.
        /// </summary>
        private void usc_Loaded(object sender, RoutedEventArgs e)
        {
            StartMoving();
            EndMoving();
        }
    }

}
