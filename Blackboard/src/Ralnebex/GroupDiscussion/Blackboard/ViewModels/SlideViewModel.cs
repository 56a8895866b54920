/*
 * Represents one slide, with a GUID-string Id fixed at construction and an IsAnnotation flag that
 * notifies bindings when it changes.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Cynebex.Drawing;

namespace Ralnebex.GroupDiscussion.Blackboard.ViewModels
{
    class SlideViewModel : ViewModelBase
    {

        private bool _isAnnotation;

        public SlideViewModel()
        {
            // Each instance gets a new identifier, and the private setter keeps it fixed
            // afterwards.
            Id = Guid.NewGuid().ToString();

        }

        /// <summary>
        /// 获取幻灯片编号
        /// </summary>
        public string Id
        {
            get; private set;
        }

        public bool IsAnnotation
        {
            get
            {
                return _isAnnotation;
            }

            set
            {
                Set(() => IsAnnotation, ref _isAnnotation, value);
            }
        }
    }
}
