/*
 * Contract for a table whose column and row counts are settable.
 */
namespace Ralnebex.Data.Model
{
    public interface IDesignedTable
    {
        int Columns { get; set; }
        int Rows { get; set; }
    }
}
