/*
 * View model behind the loading, message and message-box windows. It holds text for the message,
 * caption and button labels, plus commands that record a MessageBoxResult on the given
 * WindowMessageBox and close it. Its setters always raise PropertyChanged, even when the value is
 * unchanged.
 */
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Cynebex.Resource.Resources.Controls;

namespace Cynebex.Resource.ViewModel
{
    public class WindowNoticeViewModel : ViewModelBase
    {
        private string _Message;

        public string Message
        {
            get { return _Message; }
            set { _Message = value; this.RaisePropertyChanged(() => Message); }
        }

        private string _caption;

        /// <summary>
        /// 标题
        /// </summary>
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
                this.RaisePropertyChanged(() => Caption);
            }
        }

        private string _YesButtonText;

        public string YesButtonText
        {
            get { return _YesButtonText; }
            set { _YesButtonText = value; this.RaisePropertyChanged(() => YesButtonText); }
        }

        private string _NoButtonText;

        /// <summary>
        /// Confirm passes null here by default when no No button is requested; this class only
        /// stores the text.
        /// </summary>
        public string NoButtonText
        {
            get { return _NoButtonText; }
            set { _NoButtonText = value; this.RaisePropertyChanged(() => NoButtonText); }
        }

        private string _CancelButtonText;

        public string CancelButtonText
        {
            get { return _CancelButtonText; }
            set { _CancelButtonText = value; this.RaisePropertyChanged(() => CancelButtonText); }
        }

        private bool _CloseButtonVisible;

        public bool CloseButtonVisible
        {
            get { return _CloseButtonVisible; }
            set { _CloseButtonVisible = value; this.RaisePropertyChanged(() => CloseButtonVisible); }
        }

        private RelayCommand<WindowMessageBox> _YesCommand;

        /// <summary>
        /// Created on first read and then reused, so every binding gets the same command instance.
        /// The parameter is the WindowMessageBox itself, and its Result is set before Close, which
        /// is what Confirm reads after ShowDialog returns.
        /// </summary>
        public RelayCommand<WindowMessageBox> YesCommand
        {
            get
            {
                if (_YesCommand == null)
                {
                    _YesCommand = new RelayCommand<WindowMessageBox>(OnYesCommand);
                }
                return _YesCommand;
            }
        }

        private void OnYesCommand(WindowMessageBox window)
        {
            window.Result = MessageBoxResult.Yes;
            window.Close();
        }

        private RelayCommand<WindowMessageBox> _NoCommand;

        public RelayCommand<WindowMessageBox> NoCommand
        {
            get
            {
                if (_NoCommand == null)
                {
                    _NoCommand = new RelayCommand<WindowMessageBox>(OnNoCommand);
                }
                return _NoCommand;
            }
        }

        /// <summary>
        /// Records No before closing; Confirm turns this into false.
        /// </summary>
        private void OnNoCommand(WindowMessageBox window)
        {
            window.Result = MessageBoxResult.No;
            window.Close();
        }

        private RelayCommand<WindowMessageBox> _CloseCommand;

        public RelayCommand<WindowMessageBox> CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand<WindowMessageBox>(OnCloseCommand);
                }
                return _CloseCommand;
            }
        }

        /// <summary>
        /// Closing through this command yields Cancel, which Confirm maps to null.
        /// </summary>
        private void OnCloseCommand(WindowMessageBox window)
        {
            window.Result = MessageBoxResult.Cancel;
            window.Close();
        }

        /// <summary>
        /// 2秒后清除消息
        /// </summary>
        public void ClearMessageDelay()
        {
            // Runs on a pool thread and sets Message after 2000 ms, which clears the text shown
            // through bindings. Each call starts its own timer, and nothing cancels it.
            Task.Run(async () =>
            {
                await Task.Delay(2000);
                Message = string.Empty;
            });
        }
    }
}
