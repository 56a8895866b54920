/*
 * Hosts user-placed elements on a WPF canvas, each wrapped in a DesignedItembase, and tracks their
 * selection, stacking layer and position. Elements arrive either through AddElement or by drawing:
 * with a tool other than None or Cursor, a left press creates a pending wrapper in AddItems around
 * the element held in the canvas's ContentProperty, mouse moves resize it, and mouse-up moves it
 * into Children. Layer numbers come from a LayerManager, and Host_LevelChanged renumbers them when
 * an item's level changes. With ToolType.None, a press on empty canvas clears the selection and
 * starts a rubber-band adorner. UpdatePosition copies canvas positions into each item's Fixed*
 * fields and sets a flag so that the next measure pass raises OnUpdatedLayout.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Cynebex;
using Cynebex.Data.Model;
using Cynebex.Resource.Resources.Controls.DrawingTools;

namespace Cynebex.Resource.Resources.Controls
{
    public class DesignerCanvas : Canvas, IDesignerCanvas
    {
        public delegate void Drawed(object obj);

        public delegate void Created(FrameworkElement obj);

        public delegate void PositionUpdated(List<DesignedItembase> item, DesignerCanvas canvas);

        public delegate void PreviewPositionUpdated(List<DesignedItembase> item, DesignerCanvas canvas);

        public delegate void PositionUpdateBegin(List<DesignedItembase> item, double left, double top);

        public delegate void SelectionChanged();

        public delegate void UpdateLayout(Rect rect);

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(DesignerCanvas), new PropertyMetadata(null)), CommandParameterProperty = DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(DesignerCanvas), new PropertyMetadata(null));

        /// <summary>
        /// Element that SetBox wraps when a drawing gesture starts; its DataContext is copied onto
        /// the new wrapper.
        /// </summary>
        public static DependencyProperty ContentProperty = DependencyProperty.RegisterAttached("ContentProperty", typeof(FrameworkElement), typeof(DesignerCanvas), new PropertyMetadata(null));

        /// <summary>
        /// A null default means no anchor has been set.
        /// </summary>
        public static DependencyProperty HAnchorProperty = DependencyProperty.RegisterAttached("HAnchorProperty", typeof(double?), typeof(DesignerCanvas), new PropertyMetadata(null)),

            VAnchorProperty = DependencyProperty.RegisterAttached("VAnchorProperty", typeof(double?), typeof(DesignerCanvas), new PropertyMetadata(null));


        public static DependencyProperty ResolutionRatioProperty = DependencyProperty.RegisterAttached("ResolutionRatio", typeof(ResolutionRatioType), typeof(DesignerCanvas), new PropertyMetadata(ResolutionRatioType.None, OnRatioChanged));

        /// <summary>
        /// Selects mouse behaviour: None means selection and rubber band, Cursor turns off drawing
        /// on press, and any other value draws a new item.
        /// </summary>
        public static DependencyProperty ToolProperty = DependencyProperty.RegisterAttached("ToolProperty", typeof(ToolType), typeof(DesignerCanvas), new PropertyMetadata(ToolType.None));

        /// <summary>
        /// Wrappers created by SetBox during a drawing gesture. They stay out of Children until
        /// OnMouseUp commits them, and DrawBox resizes only the first one.
        /// </summary>
        private readonly Collection<DesignedItembase> AddItems = new Collection<DesignedItembase>();
        private double DesiredWidth = 1;
        private double DesiredHeight = 1;

        /// <summary>
        /// Hands out FixedLayer numbers; every caller raises Max before calling Add.
        /// </summary>
        private LayerManager layer;
        /// <summary>
        /// Set by UpdatePosition and consumed once by MeasureOverride, which then raises
        /// OnUpdatedLayout.
        /// </summary>
        private bool forceUpdated;
        private bool IsMeasuring;

        public DesignerCanvas()
        {
            layer = new LayerManager();
            // The canvas starts in selection mode.
            SetToolProperty(this, ToolType.None);
            // Lets items placed partly outside the canvas area still render.
            ClipToBounds = false;
        }

        public event Drawed OnDrawed;

        public event Created OnCreated;

        /// <summary>
        /// Reserves a new layer number in the same Max++ then Add order that AddElement and
        /// OnMouseUp use.
        /// </summary>
        public int CanvasIndex()
        {
            layer.Max++;
            return layer.Add();
        }

        /// <summary>
        /// Rebuilt on every read, so loops that clear IsSelected work on a snapshot. A null or
        /// false IsDelete counts as live. Items are ordered by SelectionTime, earliest first.
        /// </summary>
        public List<DesignedItembase> SelectedItems => Children.OfType<DesignedItembase>()
            .Where(p => p.IsSelected && p.IsDelete != true)
            .OrderBy(p => p.SelectionTime)
            .ToList();

        public List<DesignedItembase> Items => Children.OfType<DesignedItembase>().Where(p => p.IsDelete != true).ToList();

        public FrameworkElement SelectedItem { get; set; }

        public event SelectionChanged OnSelectionChanged;

        public event PositionUpdated OnPositionUpdated;

        public event PreviewPositionUpdated OnPreviewPositionUpdated;

        /// <summary>
        /// Also turns off hit testing on each item's content, so the inner element stops receiving
        /// mouse input. OnSelectionChanged is raised once, after the loop.
        /// </summary>
        public void DeselectAll()
        {
            foreach (var item in SelectedItems)
            {
                item.IsSelected = false;
                if (item.Content != null)
                {
                    ((FrameworkElement)item.Content).IsHitTestVisible = false;
                }
            }

            UpdateSelection();
        }

        /// <summary>
        /// Soft delete: the items stay in Children. Only wrappers whose DataContext is ISoftDelete
        /// are flagged, and their layer is made invisible. Every selected item is deselected either
        /// way.
        /// </summary>
        public void DeleteSelectedItems()
        {
            foreach (var item in SelectedItems)
            {
                if (item.DataContext is ISoftDelete sd)
                {
                    sd.IsDelete = true;
                    layer.SetInvisible(item.FixedLayer);
                }

                item.IsSelected = false;
                ((FrameworkElement)item.Content).IsHitTestVisible = false;
            }
        }

        /// <summary>
        /// Only sets the flags and raises no selection event.
        /// </summary>
        public void SelectAll()
        {
            foreach (var item in Children.OfType<DesignedItembase>().Where(p => p.IsDelete == false || p.IsDelete == null))
            {
                item.IsSelected = true;
            }
        }

        /// <summary>
        /// The preview event receives the selection before the Fixed* fields change, so handlers
        /// still see the old values. OnPositionUpdated follows after all writes.
        /// </summary>
        public void UpdatePosition()
        {
            OnPreviewPositionUpdated?.Invoke(SelectedItems, this);
            foreach (var item in SelectedItems)
            {
                var newLeft = GetLeft(item);
                var newTop = GetTop(item);

                var d = item.DataContext.GetType();
                double bias = 0;
                // For a sheet whose actual width equals its column count × 40, the rendered Width
                // is set 2 wider than FixedWidth. Example: 10 columns and ActualWidth 400 give
                // FixedWidth 400 and Width 402.
                if (item.Content is DrawingSheet_V2 sheet)
                {
                    int col = DrawingSheet_V2.GetColumn(sheet);
                    if (item.ActualWidth == col * 40)
                    {
                        bias = 2;
                    }
                }

                double newWidth = item.ActualWidth;
                double newHeight = item.ActualHeight;

                // Each field is written only when it differs, so unchanged values trigger no
                // setter.
                if (newLeft != item.FixedLeft)
                {
                    item.FixedLeft = newLeft;
                }

                if (newTop != item.FixedTop)
                {
                    item.FixedTop = newTop;
                }

                if (newWidth != item.FixedWidth)
                {
                    item.FixedWidth = newWidth;
                    item.Width = newWidth+ bias;
                }

                if (newHeight != item.FixedHeight)
                {
                    item.FixedHeight = newHeight;
                }
            }
            OnPositionUpdated?.Invoke(SelectedItems, this);

            // Makes the measure pass queued here raise OnUpdatedLayout as well as
            // OnUpdateingLayout.
            forceUpdated = true;
            InvalidateMeasure();
        }

        /// <summary>
        /// Handlers receive 0,0 for left and top, not the items' positions.
        /// </summary>
        public void UpdatePositionBegin()
        {
            OnPositionUpdateBegined?.Invoke(SelectedItems, 0, 0);
        }

        public event PositionUpdateBegin OnPositionUpdateBegined;

        public static FrameworkElement GetContentProperty(DependencyObject obj)
        {
            return (FrameworkElement)obj.GetValue(ContentProperty);
        }

        public static void SetContentProperty(DependencyObject obj, FrameworkElement value)
        {
            obj.SetValue(ContentProperty, value);
        }

        /// <summary>
        /// Wraps the element in a new DesignedItembase that takes the element's DataContext and the
        /// rect's size, then places it, adds it to Children and assigns its layer. Events are
        /// raised last.
        /// </summary>
        public void AddElement(FrameworkElement item, Rect rec, bool keepAspectRatio = false, bool isSelected = true)
        {
            var designedItem = new DesignedItembase();

            designedItem.KeepAspectRatio = keepAspectRatio;

            var content = item;
            designedItem.DataContext = content.DataContext;
            designedItem.Width = rec.Width;
            designedItem.Height = rec.Height;
            // A rect at the origin means no position was given, and the item is centred with
            // jitter, unless its width is 1280 or its height is 720. In that case it stays at 0,0.
            // The fixed position is set below from where the item is placed.
            if (rec.Left == 0 && rec.Top == 0)
            {
                if (rec.Width != 1280 && rec.Height != 720)
                {
                    PanToCenter(designedItem);
                }
            }
            else
            {
                SetLeft(designedItem, rec.Left);
                SetTop(designedItem, rec.Top);
            }

            Children.Add(designedItem);
            designedItem.LevelChanged += Host_LevelChanged;


            // Matches only elements whose direct base type is BaseElement. Such an element keeps
            // its wrapper's FixedLayer unless that is -1, in which case it takes its own ZIndex.
            // Any other element gets a fresh layer from the manager.
            if (item.GetType().BaseType == typeof(Drawing.Controls.PaintControls.PenVisual.BaseElement))
            {
                if (designedItem.FixedLayer == -1)
                {
                    designedItem.FixedLayer = (int)item.GetValue(ZIndexProperty);
                }
            }
            else
            {
                layer.Max++;
                designedItem.FixedLayer = layer.Add();
            }


            designedItem.IsSelected = isSelected;
            designedItem.Content = content;
            // GetLeft and GetTop are NaN when no position was set, for example a 1280-wide rect at
            // the origin, so the fixed position falls back to the rect's corner.
            designedItem.FixedLeft = double.IsNaN(GetLeft(designedItem)) ? rec.Left : GetLeft(designedItem);
            designedItem.FixedTop = double.IsNaN(GetTop(designedItem)) ? rec.Top : GetTop(designedItem);
            DeselectAll();


            // OnDrawed receives a one-item list here; OnMouseUp passes every committed item.
            OnDrawed?.Invoke(new List<DesignedItembase>() { designedItem });

            OnSelectionChanged?.Invoke();

            // Forces a layout pass so the wrapper is measured, then feeds it a synthetic left
            // mouse-down.
            if (item.GetType().BaseType == typeof(Drawing.Controls.PaintControls.PenVisual.BaseElement))
            {
                designedItem.UpdateLayout();
                MouseButtonEventArgs mouseEvent = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
                mouseEvent.RoutedEvent = MouseDownEvent;
                designedItem.MouseDownInvoke(mouseEvent);
            }
        }

        /// <summary>
        /// Centres the item on the canvas Width and Height, then adds jitter. Random.Next(1, 40)
        /// returns 1 to 39, so the offset is -19 to +19. Example: a 1280×720 canvas and a 200×100
        /// item give 540,310 before jitter. An unset canvas Width gives NaN, and AddElement then
        /// falls back to the rect's left.
        /// </summary>
        private void PanToCenter(DesignedItembase item)
        {
            double left = Width / 2 - item.Width / 2;
            double top = Height / 2 - item.Height / 2;
            left += new Random().Next(1, 40) - 20;
            top += new Random().Next(1, 40) - 20;
            SetLeft(item, left);
            SetTop(item, top);
        }

        internal void UpdateSelection()
        {
            OnSelectionChanged?.Invoke();
        }

        /// <summary>
        /// Matches the first child whose DataContext equals the element, does nothing when none
        /// match, and raises no selection event.
        /// </summary>
        public void Select(object element)
        {
            DesignedItembase item = Children.OfType<DesignedItembase>().FirstOrDefault
                (p => p.DataContext.Equals(element));
            if (item != null)
            {
                item.IsSelected = true;
            }
        }

        public static double? GetHAnchorProperty(DependencyObject obj)
        {
            return (double?)obj.GetValue(HAnchorProperty);
        }

        public static void SetHAnchorProperty(DependencyObject obj, double? value)
        {
            obj.SetValue(HAnchorProperty, value);
        }

        public static double? GetVAnchorProperty(DependencyObject obj)
        {
            return (double?)obj.GetValue(VAnchorProperty);
        }

        public static void SetVAnchorProperty(DependencyObject obj, double? value)
        {
            obj.SetValue(VAnchorProperty, value);
        }

        public static ResolutionRatioType GetResolutionRatioProperty(DependencyObject obj)
        {
            return (ResolutionRatioType)obj.GetValue(ResolutionRatioProperty);
        }

        public static void SetResolutionRatioProperty(DependencyObject obj, ResolutionRatioType value)
        {
            obj.SetValue(ResolutionRatioProperty, value);
        }

        public static ToolType GetToolProperty(DependencyObject obj)
        {
            return (ToolType)obj.GetValue(ToolProperty);
        }

        public static void SetToolProperty(DependencyObject obj, ToolType value)
        {
            obj.SetValue(ToolProperty, value);
        }

        public event UpdateLayout OnUpdatedLayout;
        public event UpdateLayout OnUpdateingLayout;

        private static void OnRatioChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Reports the current descendant bounds through OnUpdateingLayout only.
        /// </summary>
        public void ForceUpdate()
        {
            Rect rec = VisualTreeHelper.GetDescendantBounds(this);
            OnUpdateingLayout?.Invoke(rec);
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public IInputElement CommandTarget { get; set; }

        /// <summary>
        /// In None mode this fires on the tunnelling mouse-up. OnMouseUp fires the same event again
        /// if the bubbling event reaches the canvas, so handlers can see two calls per click.
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);

            switch (GetToolProperty(this))
            {
                case ToolType.None:
                    OnSelectionChanged?.Invoke();
                    return;
            }
        }

        /// <summary>
        /// Reports descendant bounds before children are arranged.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            Rect rec = VisualTreeHelper.GetDescendantBounds(this);
            OnUpdateingLayout?.Invoke(rec);

            return base.ArrangeOverride(arrangeBounds);
        }

        /// <summary>
        /// With no visual descendants, GetDescendantBounds returns Rect.Empty, whose width is
        /// negative infinity. Measure then returns a fixed 1280×768 without raising events and
        /// leaves forceUpdated set for a later pass.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            Rect rec = VisualTreeHelper.GetDescendantBounds(this);
            if (double.IsInfinity(rec.Width))
            {
                return new Size(1280, 768);
            }

            OnUpdateingLayout?.Invoke(rec);
            if (forceUpdated)
            {
                forceUpdated = false;
                OnUpdatedLayout?.Invoke(rec);
            }

            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// In None mode this returns before e.Handled is set, so the event keeps bubbling. For
        /// other tools, pending items from a drawing gesture are committed: the buffer is copied
        /// and cleared, then each item joins Children with a fresh layer, is selected, and records
        /// its canvas position as fixed. Every non-None mouse-up is marked handled.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            var GetToolProperty = DesignerCanvas.GetToolProperty(this);

            switch (GetToolProperty)
            {
                case ToolType.None:
                    OnSelectionChanged?.Invoke();
                    return;

                default:
                    if (AddItems.Count() > 0 && newAdded)
                    {
                        var list = AddItems.ToList();
                        newAdded = false;
                        AddItems.Clear();
                        base.OnMouseUp(e);
                        foreach (var newAdd in list)
                        {
                            Children.Add(newAdd);

                            layer.Max++;
                            newAdd.FixedLayer = layer.Add();
                            newAdd.IsSelected = true;
                            newAdd.FixedLeft = GetLeft(newAdd);
                            newAdd.FixedTop = GetTop(newAdd);
                        }

                        OnDrawed?.Invoke(list);
                        OnSelectionChanged?.Invoke();
                    }

                    break;
            }

            e.Handled = true;
        }

        /// <summary>
        /// In None mode, a press directly on the canvas records the drag start and clears the
        /// selection. A press on a child is left unhandled so the item receives it. For tools other
        /// than Cursor, a left press starts a new pending item and a drawing adorner. No adorner is
        /// shown when the canvas has no adorner layer.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (GetToolProperty(this) == ToolType.None)
            {
                if (e.Source == this)
                {
                    this.dragStartPoint = e.GetPosition(this);
                    DeselectAll();
                    e.Handled = true;

                }
                else
                {
                    e.Handled = false;
                }

                return;
            }

            if (GetToolProperty(this) != ToolType.Cursor && e.ChangedButton == MouseButton.Left)
            {
                var curPoint = e.GetPosition(this);
                _startPoint = curPoint;
                SetBox(curPoint);

                var adorner = AdornerLayer.GetAdornerLayer(this);
                if (adorner != null)
                {
                    var drawingAdorner = new DrawingAdorner(this, _startPoint);
                    if (drawingAdorner != null)
                    {
                        adorner.Add(drawingAdorner);
                    }
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Set on an empty-canvas press in None mode and cleared by OnMouseMove once the left
        /// button is up.
        /// </summary>
        private Point? dragStartPoint;
        /// <summary>
        /// True from SetBox until OnMouseUp commits the pending items.
        /// </summary>
        private bool newAdded;

        /// <summary>
        /// In None mode, a held drag adds a RubberbandAdorner anchored at the drag start. With a
        /// drawing tool, the pending item follows the pointer while the left button is down.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (GetToolProperty(this) == ToolType.None)
            {
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    this.dragStartPoint = null;
                }

                if (this.dragStartPoint.HasValue)
                {
                    AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);
                    if (adornerLayer != null)
                    {
                        RubberbandAdorner adorner = new RubberbandAdorner(this, this.dragStartPoint);
                        if (adorner != null)
                        {
                            adornerLayer.Add(adorner);
                        }
                    }

                    e.Handled = true;
                }
            }
            else
            {
                var curPoint = e.GetPosition(this);

                if (AddItems.Count() > 0 && newAdded)
                {
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        DrawBox(curPoint);
                    }
                }
            }
        }

        private Point _startPoint;

        /// <summary>
        /// Normalises the box so its size is always positive: left is the smaller x and width is
        /// the absolute difference. Example: start 100,50 and pointer 60,80 give left 60, width 40,
        /// top 50, height 30. A zero difference on an axis gives a default size of 100 and keeps
        /// SetBox's position.
        /// </summary>
        private void DrawBox(Point curPoint)
        {
            DesignedItembase baseItem = AddItems.FirstOrDefault();
        
            double distance = curPoint.X - _startPoint.X;

            if (distance > 0)
            {
                SetLeft(baseItem, _startPoint.X);
                baseItem.Width = distance;
            }
            else if (distance < 0)
            {
                SetLeft(baseItem, curPoint.X);
                baseItem.Width = -distance;
            }
            else if (distance == 0)
            {
                baseItem.Width = 100;
            }

            distance = curPoint.Y - _startPoint.Y;
            if (distance > 0)
            {
                SetTop(baseItem, _startPoint.Y);
                baseItem.Height = distance;
            }
            else if (distance < 0)
            {
                SetTop(baseItem, curPoint.Y);
                baseItem.Height = -distance;
            }
            else if (distance == 0)
            {
                baseItem.Height = 100;
            }
        }

        /// <summary>
        /// Rotates p about the origin by angle degrees, using the standard rotation matrix, with
        /// results narrowed to float precision. In WPF's downward y axis a positive angle turns
        /// clockwise on screen. Example: 90° takes 1,0 to about 0,1.
        /// </summary>
        Point Rotate(Point p, float angle)
        {
            var phi = Math.PI * angle / 180;
            return new Point((float)(Math.Cos(phi) * p.X - Math.Sin(phi) * p.Y),
                (float)(Math.Sin(phi) * p.X + Math.Cos(phi) * p.Y));
        }

        /// <summary>
        /// Wraps the canvas's ContentProperty element, so boxes created in successive gestures wrap
        /// that same element. The box has no size until DrawBox runs and no layer until OnMouseUp.
        /// It is not yet in Children, so DeselectAll leaves it alone.
        /// </summary>
        private void SetBox(Point position)
        {
            newAdded = true;
            var box = new DesignedItembase();

            box.LevelChanged += Host_LevelChanged;

            var add = DesignerCanvas.GetContentProperty(this);

            box.DataContext = add.DataContext;

            SetLeft(box, position.X);
            SetTop(box, position.Y);
            box.Content = add;

            DeselectAll();
            AddItems.Add(box);
        }

        /// <summary>
        /// Moves the sender to the target layer and shifts every item between its old and new layer
        /// by one, so the numbers stay contiguous. int.MaxValue means top and becomes layer.Max.
        /// Example: A1 B2 C3 D4 with A moved to 3 gives B1 C2 A3 D4. Moving D from 4 to 2 gives A1
        /// D2 B3 C4. Soft-deleted children are shifted too.
        /// </summary>
        private void Host_LevelChanged(object sender, int index)
        {
            if (index == int.MaxValue)
            {
                index = layer.Max;
            }

            var item = sender as DesignedItembase;
            var lastIndex = item.FixedLayer;

            var items = Children.OfType<DesignedItembase>();
            if (item.FixedLayer < index)
            {
                foreach (var orderedItem in items)
                {
                    if (item.Equals(orderedItem))
                    {
                        orderedItem.FixedLayer = index;
                        continue;
                    }

                    if (orderedItem.FixedLayer > lastIndex && orderedItem.FixedLayer <= index)
                    {
                        orderedItem.FixedLayer -= 1;
                        continue;
                    }
                }
            }
            else
            {
                foreach (var orderedItem in items)
                {
                    if (item.Equals(orderedItem))
                    {
                        orderedItem.FixedLayer = index;
                        continue;
                    }

                    if (orderedItem.FixedLayer < lastIndex && orderedItem.FixedLayer >= index)
                    {
                        orderedItem.FixedLayer += 1;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to the main overload with the object cast to BaseElement. v1 is keepAspectRatio
        /// and v2 is isSelected.
        /// </summary>
        public void AddElement(object baseElement, Rect rect, bool v1, bool v2)
        {
            AddElement(baseElement as Drawing.Controls.PaintControls.PenVisual.BaseElement, rect, v1, v2);
        }

        #region IDesignerCanvas Members

        /// <summary>
        /// Exposes the canvas's own Children collection, the same one AddElement and OnMouseUp add
        /// to.
        /// </summary>
        UIElementCollection IDesignerCanvas.Children
        {
            get { return Children; }
        }

        #endregion
    }
}
