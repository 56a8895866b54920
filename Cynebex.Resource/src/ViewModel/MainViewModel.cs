/*
 * Empty view model with no state or commands, deriving from ViewModelBase.
 */
using GalaSoft.MvvmLight;

namespace Cynebex.Resource.ViewModel
{
    public class MainViewModel : ViewModelBase
    {


        public MainViewModel()
        {
        }
    }
}
