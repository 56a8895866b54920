/*
 * Small contracts that element models and view models implement so shared code can read sizes,
 * table dimensions, identity and deletion state.
 */
namespace Cynebex.Data.Model
{
    public interface IDesignedTable
    {
        int Columns { get; set; }
        int Rows { get; set; }
    }

    public interface IElementViewModelBase
    {
        double OriginalWidth { get; set; }
        double OriginalHeight { get; set; }
    }

    public interface IPropertyVisualBase
    {
        long ID { get; set; }
        IPropertyVisualBase Clone();
        bool Compare(IPropertyVisualBase ph);
        object CreateBaseElement();
        void Dispose();
    }

    public interface ISoftDelete
    {
        /// <summary>
        /// Nullable, so null is a third state besides true and false.
        /// </summary>
        bool? IsDelete { get; set; }
    }
}
