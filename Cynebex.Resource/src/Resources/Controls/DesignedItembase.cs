/*
 * A ContentControl that wraps one element on a DesignerCanvas and keeps its position, size, layer,
 * selection, deletion and animation state as dependency properties. Setting Animation makes a
 * shared AnimationResolverService build a Storyboard from an AnimationPart; the item starts it,
 * and Animating stays true until Sb_Completed clears it. Mouse presses go through
 * OnPreviewMouseDown, which selects or toggles the item against the parent canvas and starts a
 * drag on the cached PART_MoveThumb. Deselecting wrapped pen elements moves them back onto the
 * canvas and removes the wrapper. Setting IsDelete deselects the item and asks the canvas to
 * refresh its selection.
 */
using Cynebex.Data.Model;
using Cynebex.Resource.Animation;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// Names the drag thumb part that OnApplyTemplate, PerformMouseDown and DesignerItem_Loaded
    /// look up; with a template that lacks it, those lookups give null.
    /// </summary>
    [TemplatePart(Name = PART_MoveThumb, Type = typeof(MoveThumb))]
    public class DesignedItembase : ContentControl, IDesignedItembase
    {
        private const string PART_MoveThumb = "PART_MoveThumb";

        #region Properties

        /// <summary>
        /// Filled by OnApplyTemplate and used directly by OnPreviewMouseDown to start drags; it
        /// stays null until a template has been applied.
        /// </summary>
        public MoveThumb _PART_MoveThumb;

        #region Dependency Properties

        /// <summary>
        /// One resolver shared by every instance and created in the static constructor; OnAnimated
        /// uses it to turn an AnimationPart into a Storyboard.
        /// </summary>
        private static AnimationResolverService AnimationService;

        /// <summary>
        /// Setting this runs OnAnimated, which resolves and starts the animation; the static
        /// GetAnimation and SetAnimation pair lets markup set it like an attached property.
        /// </summary>
        public static readonly DependencyProperty AnimationProperty =
            DependencyProperty.Register("Animation", typeof(AnimationPart), typeof(DesignedItembase), new PropertyMetadata(null, OnAnimated));

        /// <summary>
        /// Holds the storyboard started last, so OnAnimated can stop it on this instance before it
        /// starts the next one.
        /// </summary>
        public static readonly DependencyProperty CurrentAnimationProperty =
            DependencyProperty.Register("CurrentAnimation", typeof(Storyboard), typeof(DesignedItembase), new PropertyMetadata(null));

        /// <summary>
        /// True from the moment OnAnimated starts a storyboard until Sb_Completed clears it; set to
        /// false when no storyboard comes back.
        /// </summary>
        public static readonly DependencyProperty AnimatingProperty =
            DependencyProperty.Register("Animating", typeof(bool), typeof(DesignedItembase), new PropertyMetadata(false));

        /// <summary>
        /// OnAnimated files each incoming AnimationPart into this slot or the two below, chosen by
        /// its Part value, so the last appearance, disappearance and action animations are kept
        /// apart.
        /// </summary>
        public static readonly DependencyProperty AppearanceAnimationProperty =
            DependencyProperty.Register("AppearanceAnimation", typeof(AnimationPart), typeof(DesignedItembase), new PropertyMetadata(null));

        public static readonly DependencyProperty DisAppearanceAnimationProperty =
            DependencyProperty.Register("DisAppearanceAnimation", typeof(AnimationPart), typeof(DesignedItembase), new PropertyMetadata(null));

        public static readonly DependencyProperty ActionAnimationProperty =
            DependencyProperty.Register("ActionAnimation", typeof(AnimationPart), typeof(DesignedItembase), new PropertyMetadata(null));

        public static readonly DependencyProperty CurrentAnimationPartProperty =
          DependencyProperty.Register("CurrentAnimationPart", typeof(AnimationPart), typeof(DesignedItembase), new PropertyMetadata(null));

        /// <summary>
        /// The callback stamps SelectionTime when the item is selected and turns off hit testing on
        /// the content when it is deselected.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(false, OnSelectChanged));

        /// <summary>
        /// Defaults to true; OnAnimated passes it to the resolver, and OnPreviewMouseDown sets it
        /// to true on every press.
        /// </summary>
        public static readonly DependencyProperty IsEdittingProperty =
            DependencyProperty.Register("IsEditting", typeof(bool), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty IsPathDrawingProperty =
          DependencyProperty.Register("IsPathDrawing", typeof(bool), typeof(DesignedItembase),
          new PropertyMetadata(false));

        /// <summary>
        /// Null by default; OnDeleted reacts to true and to false alike, while the IsSelected
        /// setter unwraps content only once this is exactly false.
        /// </summary>
        public static readonly DependencyProperty IsDeleteProperty =
            DependencyProperty.Register("IsDelete", typeof(bool?), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(null, OnDeleted));

        /// <summary>
        /// The callback copies each new value into Canvas.Left; the link runs one way, so moving
        /// the item with Canvas.SetLeft leaves FixedLeft unchanged.
        /// </summary>
        public static readonly DependencyProperty FixedLeftProperty =
            DependencyProperty.Register("FixedLeft", typeof(double), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(0.0, OnFixedLeftChanged));

        /// <summary>
        /// Copied into Canvas.Top by OnFixedTopChanged, one way only, as with FixedLeft.
        /// </summary>
        public static readonly DependencyProperty FixedTopProperty =
            DependencyProperty.Register("FixedTop", typeof(double), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(0.0, OnFixedTopChanged));

        public static readonly DependencyProperty FixedAngleProperty =
            DependencyProperty.Register("FixedAngle", typeof(int), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(0));

        public static readonly DependencyProperty RotationProperty =
             DependencyProperty.Register("Rotation", typeof(int), typeof(DesignedItembase),
             new FrameworkPropertyMetadata(0));

        public static readonly DependencyProperty FixedWidthProperty =
            DependencyProperty.Register("FixedWidth", typeof(double), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(0.0));

        public static readonly DependencyProperty FixedHeightProperty =
            DependencyProperty.Register("FixedHeight", typeof(double), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(0.0));

        public static readonly DependencyProperty FixedLayerProperty =
            DependencyProperty.Register("FixedLayer", typeof(int), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(1));

        public static readonly DependencyProperty IsShowingAdornerProperty =
            DependencyProperty.Register("IsShowingAdorner", typeof(bool), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Registered as attached so the content element can carry its own thumb template, which
        /// DesignerItem_Loaded copies onto the drag thumb.
        /// </summary>
        public static readonly DependencyProperty MoveThumbTemplateProperty =
            DependencyProperty.RegisterAttached("MoveThumbTemplate", typeof(ControlTemplate), typeof(DesignedItembase));

        public static readonly DependencyProperty SelectionTimeProperty =
            DependencyProperty.Register("SelectionTime", typeof(DateTime), typeof(DesignedItembase),
            new FrameworkPropertyMetadata(null));

        #endregion

        #region  Designed Properties

        public static AnimationPart GetAnimation(DependencyObject obj)
        {
            return (AnimationPart)obj.GetValue(AnimationProperty);
        }
        public static void SetAnimation(DependencyObject obj, AnimationPart value)
        {
            obj.SetValue(AnimationProperty, value);
        }

        public AnimationPart AppearanceAnimation
        {
            get { return (AnimationPart)GetValue(AppearanceAnimationProperty); }
            set { SetValue(AppearanceAnimationProperty, value); }
        }
        public AnimationPart DisAppearanceAnimation
        {
            get { return (AnimationPart)GetValue(DisAppearanceAnimationProperty); }
            set { SetValue(DisAppearanceAnimationProperty, value); }
        }
        public AnimationPart ActionAnimation
        {
            get { return (AnimationPart)GetValue(ActionAnimationProperty); }
            set { SetValue(ActionAnimationProperty, value); }
        }
        public AnimationPart CurrentAnimationPart
        {
            get { return (AnimationPart)GetValue(CurrentAnimationPartProperty); }
            set { SetValue(CurrentAnimationPartProperty, value); }
        }
        /// <summary>
        /// Reads and writes the same CurrentAnimationPartProperty as CurrentAnimationPart, so the
        /// two names hold one value.
        /// </summary>
        public AnimationPart AnimationPart
        {
            get { return (AnimationPart)GetValue(CurrentAnimationPartProperty); }
            set { SetValue(CurrentAnimationPartProperty, value); }
        }

        public bool Animating
        {
            get { return (bool)GetValue(AnimatingProperty); }
            set { SetValue(AnimatingProperty, value); }
        }
        /// <summary>
        /// Stops any running storyboard, resolves the new AnimationPart, stores it by Part, starts
        /// the result, and keeps Animating in step.
        /// </summary>
        private static void OnAnimated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DesignedItembase di = (d as DesignedItembase);


            // Changes that arrive before Loaded are ignored and not replayed later; the value
            // stays stored, but no storyboard runs.
            if (!di.IsLoaded)
            {
                return;
            }
            // Stopping works because earlier storyboards were begun as controllable on this same
            // item; OpacityMask and Effect are cleared along with the stop.
            Storyboard sb = di.GetValue(CurrentAnimationProperty) as Storyboard;
            if (sb != null)
            {
                sb?.Stop(di);
                di.OpacityMask = null;
                di.Effect = null;
            }
            bool isEdit = (bool)d.GetValue(IsEdittingProperty);
            if (e.NewValue is AnimationPart animation)
            {
                // The resolver gets the item as target and the IsEditting flag, so the same part
                // can resolve differently while editing.
                var nsb = AnimationService.Resolve(animation, d as UIElement, isEdit);

                di.SetValue(CurrentAnimationProperty, nsb);
                if (animation.Part == AnimationPartEnum.Apperance)
                {
                    di.SetValue(AppearanceAnimationProperty, animation);
                }
                else if (animation.Part == AnimationPartEnum.Disapperance)
                {
                    di.SetValue(DisAppearanceAnimationProperty, animation);
                }
                else if(animation.Part == AnimationPartEnum.Action)
                {
                    di.SetValue(ActionAnimationProperty, animation);
                }


                // With no storyboard the item is marked idle and redrawn, and the early return
                // keeps Animating from being set to true below.
                if (nsb == null)
                {
                    di.SetValue(AnimatingProperty, false);

                    di.InvalidateVisual();
                    return;
                }
                else
                {
                    // A handler is attached to each new storyboard; Sb_Completed finds the item
                    // again through the storyboard's target.
                    nsb.Completed += Sb_Completed;
                    // Passing true for isControllable is what lets a later Stop(di) in this method
                    // halt this storyboard.
                    nsb?.Begin(di, true);
                }
            }
            else
            {
                // A null or non-AnimationPart value only stops the old storyboard above and marks
                // the item idle.
                di.SetValue(AnimatingProperty, false);

                di.InvalidateVisual();
                return;
            }

            // Reached only after a storyboard has been started.
            d.SetValue(AnimatingProperty, true);
        }

        /// <summary>
        /// The sender is the storyboard's root ClockGroup; the item is read from Storyboard.Target
        /// on its first child timeline, and nothing changes when that target is not a
        /// DesignedItembase. The empty catch discards any exception.
        /// </summary>
        private static void Sb_Completed(object sender, EventArgs e)
        {
            try
            {
                var clock = ((sender as ClockGroup).Children as IEnumerable<Clock>)?.FirstOrDefault();
                var target = clock?.Timeline?.GetValue(Storyboard.TargetProperty);
                (target as DesignedItembase)?.SetValue(DesignedItembase.AnimatingProperty, false);
                (target as DesignedItembase)?.InvalidateVisual();
                ((target as DesignedItembase)?.Parent as DesignerCanvas)?.InvalidateVisual();
            }
            catch { }

        }

        /// <summary>
        /// Setting IsDelete to true runs OnDeleted, which deselects the item and refreshes the
        /// canvas selection.
        /// </summary>
        private void Delete(object sender, RoutedEventArgs e)
        {
            IsDelete = true;
        }

        public bool? IsDelete
        {
            get { return (bool?)GetValue(IsDeleteProperty); }
            set { SetValue(IsDeleteProperty, value); }
        }

        /// <summary>
        /// Senders pass 1 to send the item back and int.MaxValue to bring it to the front.
        /// </summary>
        public delegate void OnLevelChanged(object sender, int direction);
        public event OnLevelChanged LevelChanged;
        private void BringToBack(object sender, RoutedEventArgs e)
        {
            LevelChanged?.Invoke(this, 1);
        }

        private void BringToFront(object sender, RoutedEventArgs e)
        {
            LevelChanged?.Invoke(this, int.MaxValue);
        }

        private static void OnFixedLayerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DesignedItembase).LevelChanged?.Invoke(d, (int)e.NewValue);
        }

        /// <summary>
        /// The content of this instance is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            // This unwrapping runs only through this CLR setter; SetValue on IsSelectedProperty,
            // as OnDeleted uses, and bindings skip it and run only OnSelectChanged.
            set
            {

                SetValue(IsSelectedProperty, value);

                if (Content != null)
                {
                    // A null IsDelete is not equal to false, so unwrapping starts only after
                    // IsDelete has been set to false explicitly.
                    if (IsDelete == false)
                    {
                        // Compares the exact base type, so only classes that derive directly from
                        // BaseElement match; BaseElement itself and deeper subclasses do not.
                        if (Content.GetType().BaseType == typeof(Drawing.Controls.PaintControls.PenVisual.BaseElement))
                        {
                            var element = Content as Drawing.Controls.PaintControls.PenVisual.BaseElement;
                            element.IsSelected = value;
                            if (!value)
                            {
                                var parent = this.Parent as DesignerCanvas;
                                // Content is cleared before the element is added to the canvas,
                                // since a WPF element can have only one logical parent.
                                Content = null;
                                // Turns the wrapper's offset into element coordinates: wrapper
                                // Left 120, PreviousMargin.Left 100 and MoveX 100 give MoveX 120
                                // and a left margin of 120.
                                element.MoveX += Canvas.GetLeft(this) - element.PreviousMargin.Left;
                                element.MoveY += Canvas.GetTop(this) - element.PreviousMargin.Top;
                                element.Margin = new Thickness(element.MoveX, element.MoveY, 0, 0);
                                parent.Children.Add(element);
                                // Once the element is back on the canvas, the wrapper removes
                                // itself from it.
                                parent.Children.Remove(this);
                                element.IsHitTestVisible = true;
                            }
                        }
                    }
                }
                

                // Skipped when the branch above has already cleared Content.
                if (Content != null)
                {
                    if (!value)
                    {
                        if (IsDelete == false)
                        {
                            if (DataContext.GetType() == typeof(Drawing.Controls.PaintControls.PenVisual.BaseElementContainer))
                            {
                                var parent = this.Parent as DesignerCanvas;
                                var viewBox = (Content as ContentControl).Content as Viewbox;
                                var grid = viewBox.Child as Grid;
                                // Scale from grid to on-screen size: a 200-wide Viewbox over a
                                // 100-wide Grid gives VerTimes 2; HeiTimes is the same ratio for
                                // heights.
                                var VerTimes = viewBox.ActualWidth / grid.ActualWidth;
                                var HeiTimes = viewBox.ActualHeight / grid.ActualHeight;
                                var elec = grid.Children;
                                // Runs backwards because each pass removes the current child from
                                // grid.Children.
                                for (int i = elec.Count - 1; i >= 0; i--)
                                {
                                    var element = elec[i] as Drawing.Controls.PaintControls.PenVisual.BaseElement;
                                    element.IsSelected = value;
                                    // With VerTimes 2, margin Left 10, item Left 50,
                                    // PreviousMargin.Left 0 and MoveX 0, MoveX becomes 0 + 20 + 50
                                    // - 0 = 70.
                                    element.MoveX += element.Margin.Left * VerTimes + Canvas.GetLeft(this) - element.PreviousMargin.Left;
                                    element.MoveY += element.Margin.Top * HeiTimes + Canvas.GetTop(this) - element.PreviousMargin.Top;
                                    element.Margin = new Thickness(element.MoveX, element.MoveY, 0, 0);
                                    grid.Children.Remove(element);
                                    parent.Children.Add(element);
                                    // Size is scaled by the same ratios, so a 30-wide element ends
                                    // up 60 wide on the canvas.
                                    element.SetSize(element.Width * VerTimes, element.Height * HeiTimes);
                                    element.IsHitTestVisible = true;
                                }
                                // After all children have moved to the canvas, the empty wrapper
                                // is detached and removed.
                                Content = null;
                                (this.Parent as DesignerCanvas).Children.Remove(this);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs inside SetValue, before the setter's unwrapping code, so Content is still present
        /// here.
        /// </summary>
        private static void OnSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            if ((bool)e.NewValue == true)
                d.SetValue(SelectionTimeProperty, System.DateTime.Now);
            else
            {
                (d as DesignedItembase).Focus();
                ((d as DesignedItembase).Content as FrameworkElement).IsHitTestVisible = false;
            }
        }
        /// <summary>
        /// Handles both true and false; a change back to null does nothing.
        /// </summary>
        private static void OnDeleted(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool?)e.NewValue == true || (bool?)e.NewValue == false)
            {

                // Deselects through SetValue, which skips the unwrapping in the CLR setter and
                // runs only OnSelectChanged.
                d.SetValue(IsSelectedProperty, false);

                var parent = (d as DesignedItembase).Parent as DesignerCanvas;
                if (parent == null)
                {
                    return;
                }
                else
                {
                    // Lets the canvas rebuild its selection now that this item is no longer
                    // selected.
                    parent.UpdateSelection();
                }
            }
        }

        public bool IsEditting
        {
            get { return (bool)GetValue(IsEdittingProperty); }
            set { SetValue(IsEdittingProperty, value); }
        }

        public bool IsPathDrawing
        {
            get { return (bool)GetValue(IsPathDrawingProperty); }
            set { SetValue(IsPathDrawingProperty, value); }
        }

        private static void OnFixedLeftChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Canvas.SetLeft(d as UIElement, (double)e.NewValue);
        }

        private static void OnFixedTopChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Canvas.SetTop(d as UIElement, (double)e.NewValue);
        }


        public int FixedLayer
        {
            get { return (int)GetValue(FixedLayerProperty); }
            set { SetValue(FixedLayerProperty, value); }
        }

        public double FixedHeight
        {
            get { return (double)GetValue(FixedHeightProperty); }
            set
            {

                SetValue(FixedHeightProperty, value);
            }
        }

        /// <summary>
        /// Only Curve and Line action animations take points; each point is passed with the item's
        /// top-left (FixedLeft, FixedTop) and its local centre, e.g. (50, 30) for a 100 by 60 item.
        /// </summary>
        public void UpdateCurve(Point point, bool isPressed)
        {
            if (ActionAnimation.Type == AnimationTypes.Curve || ActionAnimation.Type == AnimationTypes.Line)
            {
                ActionAnimation.AddPoint(point, new Point(FixedLeft, FixedTop), new Point(ActualWidth / 2, ActualHeight / 2), isPressed);
            }
        }

        public double FixedWidth
        {
            get { return (double)GetValue(FixedWidthProperty); }
            set
            {
                SetValue(FixedWidthProperty, value);
            }
        }

        public double FixedLeft
        {
            get { return (double)GetValue(FixedLeftProperty); }
            set
            {
                SetValue(FixedLeftProperty, value);
            }
        }

        public double FixedTop
        {
            get { return (double)GetValue(FixedTopProperty); }
            set
            {
                SetValue(FixedTopProperty, value);
            }
        }

        public int FixedAngle
        {
            get { return (int)GetValue(FixedAngleProperty); }
            set
            {
                SetValue(FixedAngleProperty, value);
            }
        }

        public int Rotation
        {
            get { return (int)GetValue(RotationProperty); }
            set
            {
                SetValue(RotationProperty, value);
            }
        }

        public bool IsShowingAdorner
        {
            get { return (bool)GetValue(IsShowingAdornerProperty); }
            set { SetValue(IsShowingAdornerProperty, value); }
        }
        public static ControlTemplate GetMoveThumbTemplate(UIElement element)
        {
            return (ControlTemplate)element.GetValue(MoveThumbTemplateProperty);
        }
        /// <summary>
        /// A new GUID string from the constructor; it can be replaced after construction.
        /// </summary>
        public string ID { get; set; }
        public DateTime SelectionTime
        {
            get { return (DateTime)GetValue(SelectionTimeProperty); }
            set { SetValue(SelectionTimeProperty, value); }
        }

        public static readonly DependencyProperty GuidesVisibilityProperty =
            DependencyProperty.Register("GuidesVisibility", typeof(Visibility), typeof(DesignedItembase),
            new PropertyMetadata(Visibility.Collapsed));

        public Visibility GuidesVisibility
        {
            get { return (Visibility)GetValue(GuidesVisibilityProperty); }
            set { SetValue(GuidesVisibilityProperty, value); }
        }

        /// <summary>
        /// A plain CLR property, so it cannot be the target of a binding or a style setter.
        /// </summary>
        public bool KeepAspectRatio { get; set; }

        #endregion
        #endregion

        #region  Operations

        /// <summary>
        /// Sets the drag thumb's template.
        /// </summary>
        /// <param name="element">The dependency object setting the value should apply to.</param>
        /// <param name="value">The value of the thumb template.</param>
        public static void SetMoveThumbTemplate(UIElement element, ControlTemplate value)
        {
            element.SetValue(MoveThumbTemplateProperty, value);
        }
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            return base.ArrangeOverride(arrangeBounds);
        }


        #endregion

        #region Constructor

        /// <summary>
        /// The default style key makes the theme style for DesignedItembase apply, and the shared
        /// resolver is created once for all instances.
        /// </summary>
        static DesignedItembase()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DesignedItembase),
                new FrameworkPropertyMetadata(typeof(DesignedItembase)));
            AnimationService = new AnimationResolverService();

        }
        public DesignedItembase()
        {
            Loaded += new RoutedEventHandler(DesignerItem_Loaded);
            // Rotate, scale, skew and translate, in the order the thumbs and the animation
            // resolvers address them (Children[0] to [3]).
            RenderTransform = new TransformGroup { Children = { new RotateTransform(), new ScaleTransform(), new SkewTransform(), new TranslateTransform() } };

            ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Looks up the thumb by name on each call and does nothing when the template has none.
        /// </summary>
        public void PerformMouseDown(double x, double y)
        {
            (GetTemplateChild(PART_MoveThumb) as MoveThumb)?.PerformDrag();
        }
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Makes a parent Canvas arrange again when RenderTransform changes.
            if (e.Property == RenderTransformProperty)
            {
                (this.Parent as Canvas)?.InvalidateArrange();
            }
        }

        /// <summary>
        /// Turns hit testing back on for content that Loaded or deselection turned off, then forces
        /// mouse handling on text box or shape content.
        /// </summary>
        public void AllowEdit()
        {
            if (Content == null) { return; }
            if (!(Content as FrameworkElement).IsHitTestVisible)
            {
                (Content as FrameworkElement).IsHitTestVisible = true;
            }
            var drawingTextbox = Content as Resources.Controls.DrawingTools.DrawingTextBox;
            if (drawingTextbox != null)
            {
                drawingTextbox?.ForceMouse();
            };
            var shape = Content as Resources.Controls.DrawingTools.DrawingShape;
            if (shape != null)
            {
                shape?.ForceMouse();
            };
        }

        /// <summary>
        /// Sends outside mouse arguments through the same selection and drag logic as a real
        /// preview press.
        /// </summary>
        public void MouseDownInvoke(MouseButtonEventArgs e)
        {
            OnPreviewMouseDown(e);
        }

        /// <summary>
        /// The parent is found in the visual tree here, while the selection and delete code use the
        /// logical Parent.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            var parent = VisualTreeHelper.GetParent(this) as DesignerCanvas;
            if (parent != null)
            {
                // Ctrl or Shift toggles this item through the CLR setter, so toggling it off can
                // unwrap pen content.
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
                {
                    this.IsSelected = !this.IsSelected;
                }
                else
                {
                    // A plain press on an unselected item clears the other selections, selects
                    // this one and starts a drag at once.
                    if (!this.IsSelected)
                    {
                        parent.DeselectAll();
                        this.IsSelected = true;
                        IsEditting = true;
                        _PART_MoveThumb.PerformDrag();

                    }
                    else
                    {
                        // A single click on a selected item starts a drag; double and later clicks
                        // start nothing.
                        switch (e.ClickCount)
                        {
                            case 1:
                                _PART_MoveThumb.PerformDrag();
                                break;
                            default:
                                break;

                        }
                    }
                }
            }

            IsEditting = true;
            // Left unhandled so the press still reaches the content and the thumb below.
            e.Handled = false;
        }

        /// <summary>
        /// Copies the content's MoveThumbTemplate onto the drag thumb, turns off hit testing on the
        /// content, and records the laid-out size.
        /// </summary>
        private void DesignerItem_Loaded(object sender, RoutedEventArgs e)
        {
            if (Template != null)
            {
                ContentPresenter contentPresenter = Template.FindName("PART_ContentPresenter", this) as ContentPresenter;
                MoveThumb dragThumb = Template.FindName(PART_MoveThumb, this) as MoveThumb;

                if (contentPresenter != null && dragThumb != null)
                {
                    // Only the first visual child of the content presenter is checked for a thumb
                    // template.
                    UIElement contentVisual = VisualTreeHelper.GetChildrenCount(contentPresenter) == 0 ? null : VisualTreeHelper.GetChild(contentPresenter, 0) as UIElement;
                    if (contentVisual != null)
                    {
                        ControlTemplate thumb_template = DesignedItembase.GetMoveThumbTemplate(contentVisual);
                        if (thumb_template != null)
                        {
                            dragThumb.Template = thumb_template;
                        }
                    }
                }
                (Content as FrameworkElement).IsHitTestVisible = false;
                // Records the size measured at load time as the fixed size; later resizes do not
                // update it here.
                FixedWidth = this.ActualWidth;
                FixedHeight = this.ActualHeight;
            }
        }

        public override void OnApplyTemplate()
        {
            // Cached before base.OnApplyTemplate so OnPreviewMouseDown can start drags without
            // looking the thumb up again.
            _PART_MoveThumb = GetTemplateChild(PART_MoveThumb) as MoveThumb;
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Passes the interface's SizeChanged event straight to FrameworkElement.SizeChanged.
        /// </summary>
        event SizeChangedEventHandler IDesignedItembase.SizeChanged
        {
            add
            {
                SizeChanged += value;
            }

            remove
            {
                SizeChanged -= value;
            }
        }
        #endregion
    }
    public class ElementHostSelector : DataTemplateSelector
    {
        public DataTemplate BoxTemplate { get; set; } = null;
        public DataTemplate SlabTemplate { get; set; } = null;
        public DataTemplate TGirderTemplate { get; set; } = null;

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return null;
        }

    }
}
