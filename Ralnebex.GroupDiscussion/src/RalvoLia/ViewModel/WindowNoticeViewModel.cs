/*
 * View model for a notice window with up to three buttons. Its bindable text and visibility
 * properties raise PropertyChanged on each set. Its three commands take the WindowMessageBox
 * itself as parameter, store a MessageBoxResult on it, and close it.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Ralnebex.GroupDiscussion.Views;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace RalvoLia.ViewModel
{
    public class WindowNoticeViewModel : ViewModelBase
    {
        private string _Message;
        public string Message
        {
            get { return _Message; }
            // Setters notify even when the value is unchanged, so bindings refresh on every
            // assignment.
            set
            {
                _Message = value;
                RaisePropertyChanged(() => Message);
            }
        }

        private string _caption;
        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                RaisePropertyChanged(() => Caption);
            }
        }

        private string _YesButtonText;
        public string YesButtonText
        {
            get { return _YesButtonText; }
            set
            {
                _YesButtonText = value;
                RaisePropertyChanged(() => YesButtonText);
            }
        }
        private string _NoButtonText;
        public string NoButtonText
        {
            get { return _NoButtonText; }
            set
            {
                _NoButtonText = value;
                RaisePropertyChanged(() => NoButtonText);
            }
        }

        private string _CancelButtonText;
        public string CancelButtonText
        {
            get { return _CancelButtonText; }
            set
            {
                _CancelButtonText = value;
                RaisePropertyChanged(() => CancelButtonText);
            }
        }

        private bool _CloseButtonVisible;
        public bool CloseButtonVisible
        {
            get { return _CloseButtonVisible; }
            set
            {
                _CloseButtonVisible = value;
                RaisePropertyChanged(() => CloseButtonVisible);
            }
        }

        private RelayCommand<WindowMessageBox> _YesCommand;

        public RelayCommand<WindowMessageBox> YesCommand
        {
            get
            {
                // The command is created on first access and then reused, so every binding sees
                // the same instance.
                if (_YesCommand == null)
                    _YesCommand = new RelayCommand<WindowMessageBox>(OnYesCommand);
                return _YesCommand;
            }
        }

        private void OnYesCommand(WindowMessageBox window)
        {
            // Result is set before Close, so it is already in place when closing logic runs.
            window.Result = MessageBoxResult.Yes;
            window.Close();
        }

        private RelayCommand<WindowMessageBox> _NoCommand;

        public RelayCommand<WindowMessageBox> NoCommand
        {
            get
            {
                if (_NoCommand == null)
                    _NoCommand = new RelayCommand<WindowMessageBox>(OnNoCommand);
                return _NoCommand;
            }
        }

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
                    _CloseCommand = new RelayCommand<WindowMessageBox>(OnCloseCommand);
                return _CloseCommand;
            }
        }

        private void OnCloseCommand(WindowMessageBox window)
        {
            // Closing through this command reports Cancel rather than No.
            window.Result = MessageBoxResult.Cancel;
            window.Close();
        }

        /// <summary>
        /// Runs on a thread-pool task and empties Message after 2000 ms. Each call schedules its
        /// own clear, so with calls at 0 s and 1.5 s, the message set at 1.5 s is cleared at 2 s by
        /// the first call.
        /// </summary>
        public void ClearMessageDelay()
        {
            Task.Run(async () =>
            {
                await Task.Delay(2000);
                this.Message = string.Empty;
            });
        }
    }
}
