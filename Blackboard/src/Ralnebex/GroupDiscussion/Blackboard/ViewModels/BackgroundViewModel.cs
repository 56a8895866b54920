/*
 * Backs the background picker and keeps the shown brush, the selected thumbnail index and the
 * shared BoardSettings in step. A custom image path in the settings takes priority over the stored
 * index; in that case SelectedIndex is -1, meaning no built-in background is selected. Picking a
 * thumbnail loads its brush and clears the custom path. Picking a file through SelectImageCommand
 * sets the brush, moves the index to -1 and records the path.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using Ralnebex.GroupDiscussion.Blackboard.Utils;
using System.Windows.Media;
using Ralnebex.GroupDiscussion.Blackboard.Models;
using Microsoft.Win32;
using Ralnebex.GroupDiscussion.Blackboard.Settings;
using Ralnebex.GroupDiscussion.Blackboard.Views;
using System.Windows.Media.Imaging;

namespace Ralnebex.GroupDiscussion.Blackboard.ViewModels
{
    class BackgroundViewModel : ViewModelBase
    {
        private readonly BoardSettings _boardSettings;
        private List<BitmapImage> _thumbnails;
        private Brush _current;
        private int _selectedIndex;
        private RelayCommand _selectCustomImageCommand;

        public BackgroundViewModel(BoardSettings boardSettings)
        {
            _boardSettings = boardSettings;
            // A null stored index falls back to background 0.
            _selectedIndex = _boardSettings.BackgroundIndex.GetValueOrDefault();

            // GetCustomBackground returns null for a missing or empty path, which sends this to
            // the built-in background instead.
            Brush customBkg = BackgroundHelper.GetCustomBackground(_boardSettings.BackgroundPath);
            if (customBkg == null)
            {
                customBkg = BackgroundHelper.GetBackground(_selectedIndex);
            }
            else
            {
                _selectedIndex = -1;
            }

            _current = customBkg;

        }
        public List<BitmapImage> Thumbnails
        {
            get
            {
                // Thumbnails are loaded on the first read and cached for later reads.
                return _thumbnails ?? (_thumbnails = BackgroundHelper.GetThumbnails());
            }
        }

        public Brush Current
        {
            get
            {
                return _current;
            }
            set
            {

                Set(() => Current, ref _current, value);
            }
        }


        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                // Set returns true only when the value changes, and -1 stops here, so deselecting
                // leaves the settings index and path untouched.
                if (Set(() => SelectedIndex, ref _selectedIndex, value) && value >= 0)
                {
                    Current = BackgroundHelper.GetBackground(value);
                    _boardSettings.BackgroundIndex = value;
                    _boardSettings.BackgroundPath = null;
                }
            }
        }

        public RelayCommand SelectImageCommand
        {
            get
            {
                return _selectCustomImageCommand ?? (_selectCustomImageCommand = new RelayCommand(() => SelectImage()));
            }

            set
            {
                _selectCustomImageCommand = value;
            }
        }

        void SelectImage()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "图片(*.png;*.bmp;*.jpg;*.jpeg;)|*.png;*.bmp;*.jpg;*.jpeg";
            if (fileDialog.ShowDialog() == true)
            {
                Brush brush = BackgroundHelper.GetCustomBackground(fileDialog.FileName);
                if (brush != null)
                {
                    Current = brush;
                    // Setting -1 changes no settings, so the next line is what stores the custom
                    // choice; BackgroundIndex keeps the last built-in index.
                    SelectedIndex = -1;
                    _boardSettings.BackgroundPath = fileDialog.FileName;
                }
            }
        }
    }
}
