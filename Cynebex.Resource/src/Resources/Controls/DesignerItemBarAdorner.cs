/*
 * Adorner that overlays a bar chosen by the adorned element's data type, plus a shared element
 * toolbar, on a designer item. The constructor reads the element type from the adorned element's
 * DataContext and picks an EditBar, SpeakBar, SwfBar or no bar. It always adds an ElementToolBar.
 * Both controls live in one VisualCollection that backs the visual child overrides.
 * ArrangeOverride gives each child the full adorned size and then moves it with margins, using the
 * type stored at construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Cynebex.Resource.Resources.Controls;

namespace Cynebex.Resource.Resources.Controls
{
    public class DesignerItemBarAdorner : Adorner
    {
        VisualCollection visuals;
        UserControl bar;
        UserControl toolBar;
        /// <summary>
        /// Fallback type, kept when the DataContext is null or its Type cannot be read.
        /// </summary>
        ElementType elementType = (ElementType) (-1);

        public DesignerItemBarAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            visuals = new VisualCollection(this);
            try
            {
                // Type is resolved at run time through dynamic. A non-FrameworkElement, a missing
                // member or a failed conversion throws, and the catch below swallows it, so
                // elementType keeps its fallback.
                dynamic dataContext = (adornedElement as FrameworkElement).DataContext;
                if (dataContext != null)
                {
                    elementType = dataContext.Type;
                }
            }catch (Exception)
            {
            }
            switch (elementType)
            {
                case ElementType.Text:
                case ElementType.FromText:
                case ElementType.ToText:
                    bar = new EditBar(adornedElement);
                    break;
                case ElementType.TTS:
                case ElementType.TTSTransfer:
                    bar = new SpeakBar(adornedElement);
                    break;
                case ElementType.Swf:
                    bar = new SwfBar(adornedElement);
                    break;
                // Types without a bar leave bar null, so only the toolbar is added and arranged.
                default:
                    bar = null;
                    break;
            }
            if (bar != null)
            {
                visuals.Add(bar);
            }
            
            // Added last, so it is the top visual child and draws above the type bar.
            toolBar = new ElementToolBar(adornedElement);
            visuals.Add(toolBar);
        }

        /// <summary>
        /// One child when bar is null, otherwise two.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return visuals.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return visuals[index];
        }

        /// <summary>
        /// Arrange the Adorners
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (bar != null)
            {
                bar.Arrange(new Rect(finalSize));
                switch (elementType)
                {
                    case ElementType.Text:
                    case ElementType.FromText:
                    case ElementType.ToText:
                        // The margin is set after Arrange, so it takes effect on the next layout
                        // pass. For a 200-wide element the left margin is 205, which puts the bar
                        // 5 units to the right of the element.
                        bar.Margin = new Thickness(finalSize.Width + 5, 0, -50, 0);
                        break;
                    case ElementType.TTS:
                    case ElementType.TTSTransfer:
                        // Mirrors the text case to the left side: for a 200-wide element the left
                        // margin is -255, which moves the bar past the element's left edge.
                        bar.Margin = new Thickness(-finalSize.Width - 55, 0, 0, 0);
                        break;
                    case ElementType.Swf:
                        bar.Margin = new Thickness(finalSize.Width + 5, 0, -50, 0);
                        break;
                }
            }
            if(toolBar!=null)
            {
                toolBar.Arrange(new Rect(finalSize));
                // Lets the toolbar extend 100 beyond each side and 50 below the adorned element.
                toolBar.Margin = new Thickness(-100, 0, -100, -50);
            }
            // Returns the base result rather than finalSize itself.
            return base.ArrangeOverride(finalSize);
        }
    }
}
