/*
 * Manages the list of slides for one board and tracks the current slide, its 1-based SlideIndex,
 * and the toolbar's visibility and side. CurrentSlide creates and adds the first slide when it is
 * first read. The previous and next commands move through Slides, appending a new slide when
 * moving past the end. BoardMode decides whether newly created slides are marked as annotation
 * slides, and ToolbarOnLeft is written back to the shared BoardSettings whenever it changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Ralnebex.GroupDiscussion.Blackboard.Settings;
using Ralnebex.GroupDiscussion.Blackboard.Models;

namespace Ralnebex.GroupDiscussion.Blackboard.ViewModels
{
    class BoardViewModel : ViewModelBase
    {
        private ObservableCollection<SlideViewModel> _slides = new ObservableCollection<SlideViewModel>();
         private SlideViewModel _currentSlide;

        private RelayCommand _goToPreviousSlideCommand;
        private RelayCommand _goToNextSlideCommand;
        private BoardMode _boardMode;
        private BoardSettings _boardSettings;
        /// <summary>
        /// Counted from 1, so slide 1 is Slides[0].
        /// </summary>
        int _slideIndex = 1;
        private bool _toolbarVisible = true;
        private bool _toolbarOnLeft;

        public BoardViewModel(BoardSettings boardSettings)
        {
            _boardSettings = boardSettings;
            _toolbarOnLeft = _boardSettings.ToolbarOnLeft.GetValueOrDefault();
        }
        /// <summary>
        /// 获取模式
        /// </summary>
        public BoardMode BoardMode
        {
            get
            {
                return _boardMode;
            }

            // Affects only slides created after it is set; existing slides keep their IsAnnotation
            // value, and no change notification is raised.
            set
            {
                _boardMode = value;
            }
        }

        /// <summary>
        /// 获取或设置工具栏是否可见
        /// </summary>
        public bool ToolbarVisible
        {
            get
            {
                return _toolbarVisible;
            }

            set
            {
                Set(() => ToolbarVisible, ref _toolbarVisible, value);
            }
        }

        /// <summary>
        /// 获取或设置工具栏是否靠左
        /// </summary>
        public bool ToolbarOnLeft
        {
            get
            {
                return _toolbarOnLeft;
            }

            set
            {
                if (Set(() => ToolbarOnLeft, ref _toolbarOnLeft, value))
                {
                    // Only real changes reach the settings, because Set returns false for an equal
                    // value.
                    _boardSettings.ToolbarOnLeft = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置幻灯片列表
        /// </summary>
        public ObservableCollection<SlideViewModel> Slides
        {
            get
            {
                return _slides;
            }

            set
            {
                _slides = value;
            }
        }

        /// <summary>
        /// 获取当前幻灯片
        /// </summary>
        public SlideViewModel CurrentSlide
        {
            get
            {
                // Reading this on a board with no slide yet creates one and adds it to Slides.
                return _currentSlide ?? (_currentSlide = CreateSlide());
            }

            set
            {
                Set(() => CurrentSlide, ref _currentSlide, value);
            }
        }

        /// <summary>
        /// 获取当前幻灯片索引
        /// </summary>
        public int SlideIndex
        {
            get
            {
                return _slideIndex;
            }

            set
            {
                Set(() => SlideIndex, ref _slideIndex, value);
            }
        }

        public RelayCommand GoToPreviousSlideCommand
        {
            get
            {
                return _goToPreviousSlideCommand ?? (_goToPreviousSlideCommand = new RelayCommand(() => GoToPreviousSlide(), () => CanExecuteGoToPreviousSlide()));
            }
        }

        public RelayCommand GoToNextSlideCommand
        {
            get
            {
                return _goToNextSlideCommand ?? (_goToNextSlideCommand = new RelayCommand(() => GoToNextSlide(), () => CanExecuteGoToNextSlide()));
            }
        }

        bool CanExecuteGoToPreviousSlide()
        {
            return SlideIndex > 1;
        }
        bool CanExecuteGoToNextSlide()
        {
            // Caps forward navigation at slide 50.
            return SlideIndex < 50;
        }
        void GoToPreviousSlide()
        {
            GoToSlide(SlideIndex - 1);
        }
        void GoToNextSlide()
        {
            GoToSlide(SlideIndex + 1);
        }
        void GoToSlide(int index)
        {
            if (index < 1)
            {
                return;
            }
            // Moving past the end appends one slide and clamps to the new last position. With 3
            // slides, next from 3 gives index 4, a fourth slide is created and Slides[3] becomes
            // current. If Slides is still empty, next from 1 creates only one slide and stays on
            // slide 1.
            if (index > Slides.Count)
            {
                CreateSlide();
                index = Slides.Count;
            }
            CurrentSlide = Slides[index - 1];
            SlideIndex = index;
            // Re-evaluates both commands so bound controls enable or disable for the new index.
            GoToPreviousSlideCommand.RaiseCanExecuteChanged();
            GoToNextSlideCommand.RaiseCanExecuteChanged();
        }

        SlideViewModel CreateSlide()
        {
            SlideViewModel slide = new SlideViewModel();
            if (_boardMode == BoardMode.Annotation)
            {
                slide.IsAnnotation = true;
               
            }
            Slides.Add(slide);
            return slide;
        }
    }
}
