/*
 * Turns a slide view model into a SlideView control for binding, creating each view only once and
 * reusing it afterwards. Views are cached by the view model's Id, so a later value with the same
 * Id gets the first view back, still bound to the view model it was created with.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using Ralnebex.GroupDiscussion.Blackboard.ViewModels;
using Ralnebex.GroupDiscussion.Blackboard.Views;

namespace Ralnebex.GroupDiscussion.Blackboard.Converters
{
    internal class SlideViewModelToSlideViewConverter : IValueConverter
    {

        /// <summary>
        /// Keyed by SlideViewModel.Id; entries are added but never removed, so each created view
        /// lives as long as this converter instance.
        /// </summary>
        private readonly Dictionary<string, SlideView> _slides = new Dictionary<string, SlideView>();


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SlideViewModel viewModel)
            {
                if (!_slides.TryGetValue(viewModel.Id, out SlideView view))
                {
                    view = new SlideView() { DataContext = viewModel };
                    _slides.Add(viewModel.Id, view);
                }
                return view;
            }
            // Any value that is not a SlideViewModel, including null, yields no view.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
