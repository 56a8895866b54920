namespace Cynebex.Resource.Resources.Controls.DrawingTools
{
    /// <summary>
    /// 表格选区: the range a group selection covers, as its top-left cell and its spans; the
    /// merge command merges exactly this range.
    /// </summary>
    public class SheetSelectionModel
    {
        public DrawingSheetCell Cell { get; set; }

        public int RowSpan { get; set; }

        public int ColumnSpan { get; set; }
    }
}
