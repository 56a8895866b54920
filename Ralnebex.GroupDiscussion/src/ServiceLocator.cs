/*
 * Exposes MvvmLight's default SimpleIoc container as one shared Current instance.
 */
namespace Ralnebex.GroupDiscussion
{
    public class ServiceLocator
    {
        public static GalaSoft.MvvmLight.Ioc.SimpleIoc Current => GalaSoft.MvvmLight.Ioc.SimpleIoc.Default;
    }
}
