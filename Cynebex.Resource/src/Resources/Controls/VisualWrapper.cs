/*
 * FrameworkElement that hosts one arbitrary Visual as its only visual child, so a plain Visual can
 * be placed in XAML through the Child content property. The setter keeps the visual tree in step
 * with the field, and the count and indexer report zero or one child to match.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Controls
{
    [System.Windows.Markup.ContentProperty("Child")]
    public class VisualWrapper : FrameworkElement
    {
        private Visual _child;

        public Visual Child
        {
            get
            {
                return _child;
            }
            // The old child is detached before the new one is attached, so a replaced visual no
            // longer has this element as its parent. Setting null just removes the old child.
            set
            {
                if (_child != null)
                {
                    RemoveVisualChild(_child);
                }
                _child = value;
                if (_child != null)
                {
                    AddVisualChild(_child);
                }
            }
        }

        /// <summary>
        /// Only index 0 with a child present is valid; every other index throws, matching
        /// VisualChildrenCount.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (_child != null && index == 0)
            {
                return _child;
            }
            throw new ArgumentOutOfRangeException("index");
        }

        protected override int VisualChildrenCount
        {
            get
            {
                if (_child == null)
                {
                    return 0;
                }
                return 1;
            }
        }
    }
}
