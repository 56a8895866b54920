/*
 * A FrameworkElement that hosts one DrawingVisual as its only visual child. Subclasses supply the
 * content through Draw(DrawingContext) and a serializable snapshot through GetProperty. SetClip,
 * both SetRotateTranform overloads and SetSize share the same state: PathGeometryClip is the
 * visible region in local coordinates, DrawingVisualTranForm is the matrix applied to the content,
 * MoveX/MoveY is the canvas offset of the local origin, and Width/Height is the size. Each of them
 * then re-renders by pushing the clip and then the matrix. The view model that SerializeData and
 * IsSelected read is created here only by DrawFirst, or by Draw when DataContext is null. Those
 * two methods also bind CanvasZindex to FixedLayer.
 */
using Ralnebex;
using Ralnebex.Data.Model;
using Ralnebex.Resource.Resources.Controls;
using Ralnebex.Symbol;
using Ralnebex.Whiteboard.ViewModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class BaseElement : FrameworkElement, IDisposable
    {
        /// <summary>
        /// The callback copies each new value into Panel.ZIndex, so the hosting panel orders this
        /// element by it. The default of -1 is never copied, because the callback fires only when
        /// the value changes.
        /// </summary>
        private static DependencyProperty CanvasZindexProperty = DependencyProperty.Register("CanvasZindex", typeof(int), typeof(BaseElement), new PropertyMetadata(-1, CanvasZindexPropertyCallBack));

        private static void CanvasZindexPropertyCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BaseElement target = d as BaseElement;
          
            if (target != null)
            {
                Panel.SetZIndex(target, (int)e.NewValue);
            }
        }

        public int CanvasZindex //作为边框层的动态属性
        {
            get
            {
                return (int)GetValue(CanvasZindexProperty);
            }
            set
            {
                SetValue(CanvasZindexProperty, value);
            }
        }
        /// <summary>
        /// Holds drawingVisual. VisualChildrenCount and GetVisualChild expose this collection,
        /// which is how WPF finds the drawing to render.
        /// </summary>
        private VisualCollection _children;
        private long objectId;
        public double PenThickness;
        public Color PenColor;
        private bool _IsSelected;
        public List<Point> PointList;
        /// <summary>
        /// Canvas position of the local origin. HitTest, SetClip and Rect convert between canvas
        /// and local coordinates by adding or subtracting it.
        /// </summary>
        public double MoveX;//绘制图素时的偏移
        public double MoveY;
        protected double angle;//旋转角度
        protected double renderangle;
        public DrawingVisual drawingVisual;
        public int Zindex;//绘制图素的层次
        protected Brush mybrush;
        protected Pen mypen;
        /// <summary>
        /// Visible region in local coordinates, pushed as the clip before every render. HitTest and
        /// Bounds treat null as nothing visible, and SetSize does nothing when it is null.
        /// </summary>
        public PathGeometry PathGeometryClip;
        public bool IsLocked;
        public bool TopMost;
        /// <summary>
        /// Accumulates the shifts, rotations and scales from SetClip, SetRotateTranform and
        /// SetSize. It is applied to the output of Draw(dc) underneath the clip.
        /// </summary>
        public MatrixTransform DrawingVisualTranForm;
        public bool Locked;
        public bool disposedValue = false;
        public ElementViewModelBase vm;
        public BaseElement()
        {
            _children = new VisualCollection(this);
            drawingVisual = new DrawingVisual();
            _children.Add(drawingVisual);
            ib = new ImageBrush();
            this.SnapsToDevicePixels = true;
            DrawingVisualTranForm = new MatrixTransform(1, 0, 0, 1, 0, 0);
            Cursor = Cursors.SizeAll;

            // A tunnelling event, so SelectedItem runs before any bubbling MouseDown handler for
            // the same press.
            PreviewMouseDown += BaseElement_MouseDown;//使移动时不会因为点击选中物体而抖动
        }

        private void BaseElement_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SelectedItem();
        }
        /// <summary>
        /// 在比较活跃层选择当前图素
        /// </summary>
        public void SelectedItem()
        {
            // Runs only for an unselected element whose visual parent is an IDesignerCanvas. The
            // element must leave the canvas's Children before AddElement re-inserts it, because a
            // WPF visual can have only one parent.
            if (!IsSelected)
            {
                IDesignerCanvas canvasitem;
                canvasitem = VisualTreeHelper.GetParent(this) as IDesignerCanvas;
                
                if (canvasitem == null)
                {
                    return;
                }
                Rect copy_bounds = VisualTreeHelper.GetDescendantBounds(this);//ele的实际bound
                // Canvas-space bounds include the RenderTransform. For example, a 100x50 drawing
                // rotated 90° gives a 50x100 rect, and that rect sets the size passed to
                // AddElement.
                Rect Rect_canvas = TransformToAncestor(canvasitem as Visual).TransformBounds(copy_bounds);//canvas的实际bound，
                canvasitem.Children.Remove(this);
                // A TextElement keeps its own Width/Height. Other elements first take their size
                // from their drawing's local bounds.
                if(GetType() == typeof(TextElement))
                {
                    canvasitem.AddElement(this, new Rect(Margin.Left, Margin.Top, Width, Height), false, false);//不还原位移
                    // The old Margin is kept in PreviousMargin before Margin is reset to zero.
                    PreviousMargin = Margin;
                    Margin = new Thickness(0);
                }
                else {
                    Width = copy_bounds.Width;
                    Height = copy_bounds.Height;
                    canvasitem.AddElement(this, new Rect(Margin.Left, Margin.Top, Rect_canvas.Width, Rect_canvas.Height), false, false);//不还原位移
                    PreviousMargin = Margin;
                    Margin = new Thickness(0);
                }
                
            }
        }
        /// <summary>
        /// Needs vm to exist, which means Draw or DrawFirst must already have run.
        /// </summary>
        public void SerializeData()
        {
            vm.PropertyVisualBase = GetProperty();
        }
        public double RenderAngle //渲染角度
        {
            get
            {
                return renderangle;
            }
            // The pivot uses ActualWidth/ActualHeight at the moment of the call, so setting this
            // before layout rotates about (0,0). The angle field is left unchanged.
            set
            {
                renderangle = value;
                double realx = this.ActualWidth / 2;
                double realy = this.ActualHeight / 2;

                RotateTransform rg = new RotateTransform { CenterX = realx, CenterY = realy, Angle = value };
                this.RenderTransform = rg;
            }
        }
        public double Angle
        {
            get { return angle; }
            set
            {
                angle = value;
            }
        }
        protected virtual DrawingContext RenderOpen()
        {
            DrawingContext dc = drawingVisual.RenderOpen(); // markdrawingVisual的dc
            return dc;
        }
        protected override int VisualChildrenCount
        {
            get { return _children.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= _children.Count)
                throw new ArgumentOutOfRangeException();
            return _children[index];
        }
        /// <summary>
        /// Only the transform is popped. The clip stays pushed until the using block closes the
        /// context.
        /// </summary>
        public void Draw()//实际用到的绘图方法
        {
            using (DrawingContext dc = RenderOpen())
            {
                dc.PushClip(PathGeometryClip);// PathGeometryClip = combine(作图时的path,之前的clip,剪切方式)(和select tool中的ele_selected的dis的关系？)先曲线再直线
                dc.PushTransform(DrawingVisualTranForm);
                Draw(dc);
                dc.Pop();
            }
            if (drawingVisual.Drawing.Bounds.IsEmpty)
            {
                Width = 0;
                Height = 0;
            }

            // A DataContext that is already set keeps its size. Only a new element gets its size
            // from the drawing's right and bottom edges: bounds at (10,20) with size 30x40 give
            // Width 40 and Height 60.
            if (DataContext == null)
            {
                if (drawingVisual.Drawing.Bounds.IsEmpty)
                {
                    Width = 0;
                    Height = 0;
                }
                else
                {
                    Width = drawingVisual.Drawing.Bounds.Width + drawingVisual.Drawing.Bounds.Left;
                    Height = drawingVisual.Drawing.Bounds.Height + drawingVisual.Drawing.Bounds.Top;
                }
                vm = new BaseElementViewModel(Width, Height);
                
                DataContext = vm;
            }
            Binding bindLayer = new Binding("FixedLayer");
            this.SetBinding(CanvasZindexProperty, bindLayer);
        }

        /// <summary>
        /// Renders without a clip, so the whole drawing is measured. It always replaces vm and
        /// DataContext with a new view model.
        /// </summary>
        public void DrawFirst()//每个图素创建时就有的方法
        {
            using (DrawingContext dc = RenderOpen())
            {
                dc.PushTransform(DrawingVisualTranForm);
                Draw(dc);
                dc.Pop();
            }

            Width = drawingVisual.Drawing.Bounds.Width + drawingVisual.Drawing.Bounds.Left;
            Height = drawingVisual.Drawing.Bounds.Height + drawingVisual.Drawing.Bounds.Top;
            vm = new BaseElementViewModel(Width, Height);
            DataContext = vm;

            Binding bindLayer = new Binding("FixedLayer");
            this.SetBinding(CanvasZindexProperty, bindLayer);
        }
        /// <summary>
        /// The Margin that SelectedItem saves before resetting it to zero.
        /// </summary>
        public Thickness PreviousMargin { get; set; }

        /// <summary>
        /// 打补丁
        /// </summary>
        /// <param name="geometry"></param>
        /// <returns></returns>
        public virtual bool SetClip(Geometry geometry)
        {
            //clip1是当前有效区域外剩余的部分
            PathGeometry clip1 = Geometry.Combine(geometry, new RectangleGeometry(new Rect(MoveX - 1, MoveY - 1, Width + 2, Height + 2)),
                                            GeometryCombineMode.Intersect, new TranslateTransform(-MoveX, -MoveY));
            // The erase region arrives in canvas coordinates. Above, it is cut to the element rect
            // padded by 1 px and moved into local coordinates by -MoveX,-MoveY. Here it is
            // subtracted from the current clip.
            PathGeometry clip2 = Geometry.Combine(PathGeometryClip, clip1, GeometryCombineMode.Exclude, null);
            // Shifts the remaining clip so its top-left lands on 0,0. For example, remaining
            // bounds starting at (15,8) give dx = -15 and dy = -8.
            double dx = -clip2.Bounds.Left;
            double dy = -clip2.Bounds.Top;
            // 更新图素
            PathGeometryClip = Geometry.Combine(clip2, new RectangleGeometry(), GeometryCombineMode.Union, new TranslateTransform(dx, dy));
            if (clip2.Bounds != Rect.Empty)
            {
                // If the shifted result still starts more than 1 px from the origin, the extra
                // offset is folded into dx/dy and the shift is repeated from clip2.
                if (PathGeometryClip.Bounds.Left > 1 || PathGeometryClip.Bounds.Top > 1)
                {
                    dx -= PathGeometryClip.Bounds.Left;
                    dy -= PathGeometryClip.Bounds.Top;
                    PathGeometryClip = Geometry.Combine(clip2, new RectangleGeometry(), GeometryCombineMode.Union, new TranslateTransform(dx, dy));
                }
            }
            // The same shift goes into the content matrix, so the drawing stays aligned with the
            // moved clip.
            Matrix dv = DrawingVisualTranForm.Matrix;
            dv.Translate(dx, dy);
            DrawingVisualTranForm.Matrix = dv;
            // Uses drawingVisual.RenderOpen directly rather than the overridable RenderOpen.
            using (DrawingContext dc = drawingVisual.RenderOpen()) // markdrawingVisual的dc
            {
                dc.PushClip(PathGeometryClip);
                dc.PushTransform(DrawingVisualTranForm);
                Draw(dc);
                dc.Pop();
            }
            Debug.Print(PathGeometryClip.Bounds.ToString() + "    " + drawingVisual.Drawing.Bounds);
            // A piece under 2 px in either dimension, measured on the clip or on the drawing,
            // counts as erased: the size becomes 0 and the method returns false.
            if (PathGeometryClip.Bounds.IsEmpty || PathGeometryClip.Bounds.Width < 2 || PathGeometryClip.Bounds.Height < 2 || drawingVisual.Drawing.Bounds.IsEmpty || drawingVisual.Drawing.Bounds.Height < 2 || drawingVisual.Drawing.Bounds.Width < 2)
            {
                Width = 0;
                Height = 0;
                return false;//移除
            }
            else
            {
                Width = PathGeometryClip.Bounds.Width;
                Height = PathGeometryClip.Bounds.Height;
                // Subtracting the negative shift moves the origin on the canvas. With dx = -15,
                // MoveX grows by 15, so the remaining piece does not move on screen.
                MoveX = MoveX - dx; //绘制图素需要修改的部分
                MoveY = MoveY - dy;
                return true;
            }
        }
        public virtual void SetRotateTranform(double angle)
        {
            double dx, dy;
            // Rotates about the current centre. Rect is the rotated bounding box.
            RotateTransform rt = new RotateTransform(angle, Width / 2, Height / 2);
            PathGeometry path = Geometry.Combine(PathGeometryClip, new RectangleGeometry(),
                                                 GeometryCombineMode.Union, null);
            path.Transform = rt;
            Rect rect = path.Bounds;
            // Half the growth of the box. For 100x50 turned 90°: the rotated bounds are
            // (25,-25,50,100), so dx = -25 and dy = 25. The translated bounds then start at 0,0,
            // which leaves the correction below at zero.
            dx = (rect.Width - Width) / 2;
            dy = (rect.Height - Height) / 2;
            TranslateTransform translate = new TranslateTransform(dx, dy);
            PathGeometry clipNew = Geometry.Combine(path, new RectangleGeometry(), GeometryCombineMode.Union, translate);
            dx -= clipNew.Bounds.Left;
            dy -= clipNew.Bounds.Top;
            translate.X = dx;
            translate.Y = dy;
            PathGeometryClip = Geometry.Combine(path, new RectangleGeometry(), GeometryCombineMode.Union, translate);
            // Keeps the visual centre fixed on the canvas. In the example, MoveX rises by 25 and
            // MoveY falls by 25, so the old centre (50,25) and the new centre (25,50) fall on the
            // same canvas point.
            MoveX -= dx;
            MoveY -= dy;
            Matrix dv = DrawingVisualTranForm.Matrix;
            // Must use the old Width/Height, so the size is updated only after this matrix step.
            dv.RotateAt(angle, Width / 2, Height / 2);
            dv.Translate(dx, dy);//测试的矩阵变换代码
            DrawingVisualTranForm.Matrix = dv;
            this.angle += angle;


            Height = rect.Height;
            Width = rect.Width;
            using (var dc = RenderOpen())
            {
                dc.PushClip(PathGeometryClip);
                dc.PushTransform(DrawingVisualTranForm);
                Draw(dc);
                dc.Pop();
            }
            this.angle += angle;
        }
        /// <summary>
        /// Like the single-argument overload, but it pivots on pg_rect's centre and unions pg_rect
        /// into the clip, so the rotated outline also covers that rectangle. The recentring still
        /// uses the old Width/Height.
        /// </summary>
        public virtual void SetRotateTranform(double angle ,Rect pg_rect)
        {
            double dx, dy;
            RotateTransform rt = new RotateTransform(angle, pg_rect.Width/2, pg_rect.Height/2);//将线旋转角度
            PathGeometry path = Geometry.Combine(PathGeometryClip, new RectangleGeometry(pg_rect), GeometryCombineMode.Union, null);//设置path为矩形和线的组合
            path.Transform = rt;//将图形进行旋转变换  applies to all Geometry objects,
            Rect rect = path.Bounds;//获取path的大小

            dx = (rect.Width - Width) / 2;
            dy = (rect.Height - Height) / 2;
            TranslateTransform translate = new TranslateTransform(dx, dy);//平移图像，换一个位置，使新图形在左上角点完全位于0,0点
            PathGeometry clipNew = Geometry.Combine(path, new RectangleGeometry(pg_rect), GeometryCombineMode.Union, translate);

            dx -= clipNew.Bounds.Left;//相对于原始图像 dx dy 其实不变，只是整体平移的原图形与新图之间的间隙
            dy -= clipNew.Bounds.Top;
            translate.X = dx;
            translate.Y = dy;
            PathGeometryClip = Geometry.Combine(path, new RectangleGeometry(pg_rect), GeometryCombineMode.Union, translate);//把0,0设置为path的新基准，设置新图形与pathgeometry

            MoveX -= dx;
            MoveY -= dy;// movex movey  相对于绘制起始处的坐标偏移量

            Matrix dv = DrawingVisualTranForm.Matrix;
            dv.RotateAt(angle, pg_rect.Width / 2, pg_rect.Height / 2);
            dv.Translate(dx, dy);
            DrawingVisualTranForm.Matrix = dv;
            this.angle += angle;


            // Set after the matrix rotation, which needed the old size for its pivot.
            Height = rect.Height;
            Width = rect.Width;
            using (var dc = RenderOpen())
            {
                dc.PushClip(PathGeometryClip);
                dc.PushTransform(DrawingVisualTranForm);
                Draw(dc);
                dc.Pop();
            }

            this.angle += angle;
        }
        public virtual void SetSize(double newWidth, double newHeight)
        {
            if (PathGeometryClip == null) return;
            // Scale factors come from the current size. Resizing 200x100 to 300x50 gives 1.5 and
            // 0.5, both applied about the local origin.
            ScaleTransform st = new ScaleTransform(newWidth / Width, newHeight / Height, 0, 0);
            double factorx = newWidth / Width;
            double factory = newHeight / Height;
            PathGeometry path = Geometry.Combine(PathGeometryClip, new RectangleGeometry(), GeometryCombineMode.Union, null);
            path.Transform = st;
            Rect rect = path.Bounds;
            // Setting Transform and then combining bakes the scale into a new geometry, so later
            // operations start from scaled coordinates.
            PathGeometryClip.Transform = st;                                              
            PathGeometry path1 = Geometry.Combine(PathGeometryClip, new RectangleGeometry(), GeometryCombineMode.Union, null);
            Matrix dv = DrawingVisualTranForm.Matrix;
            dv.ScaleAt(factorx, factory, 0, 0);//根据变换进行形变
            DrawingVisualTranForm.Matrix = dv;
            PathGeometryClip = Geometry.Combine(path1, new RectangleGeometry(), GeometryCombineMode.Union, null);
            using (var dc = RenderOpen())
            {
                dc.PushClip(PathGeometryClip);
                dc.PushTransform(DrawingVisualTranForm);
                Draw(dc);
                dc.Pop();
            }
            // Width and Height are updated last, because the factors above were derived from the
            // old values.
            Width *= factorx;
            Height *= factory;
        }
        /// <summary>
        /// Subclasses draw in local coordinates. The caller has already pushed the clip and
        /// DrawingVisualTranForm.
        /// </summary>
        public virtual void Draw(DrawingContext dc)
        {
        }
        public virtual PropertyVisualBase GetProperty()
        {
            return null;
        }
        /// <summary>
        /// 检查当前的图素是否IsLocked.测试hit区域和图素的bounds是否相等
        /// </summary>
        /// <param name="geometry"></param>
        /// <returns></returns>
        public virtual bool HitTest(Geometry geometry)//测试区域和图素的bounds是否相等
        {
            // A locked element never reports a hit.
            if (IsLocked) return false;
            if (PathGeometryClip == null) return false;
            // Cuts the test region to the element's canvas rect, then moves it into local
            // coordinates so it can be compared with the clip.
            PathGeometry p1 = Geometry.Combine(geometry, new RectangleGeometry(new Rect(MoveX, MoveY, Width, Height)), GeometryCombineMode.Intersect, new TranslateTransform(-MoveX, -MoveY));
            if (p1.Bounds.IsEmpty) return false;
            if (drawingVisual.Drawing.Bounds.IsEmpty) return false;
            if (!PathGeometryClip.Bounds.IsEmpty)
            {
                // Any overlap with the visible clip, including full containment, counts as a hit.
                // Only Empty means a miss.
                if (PathGeometryClip.FillContainsWithDetail(p1) == IntersectionDetail.Empty)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// In local coordinates, unlike Rect, which is in canvas coordinates.
        /// </summary>
        public virtual Rect Bounds
        {
            get
            {
                if (PathGeometryClip == null) return Rect.Empty;
                return PathGeometryClip.Bounds;
            }
        }
        /// <summary>
        /// When called from the finalizer, only the flag is set. Managed cleanup runs only through
        /// Dispose(), and only once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();
                }
                disposedValue = true;
            }
        }
        /// <summary>
        /// After this, drawingVisual is null, so no draw or geometry method can run again.
        /// </summary>
        protected virtual void BaseDispose()
        {
            if (PathGeometryClip != null)
            {
                PathGeometryClip.Clear();
                PathGeometryClip = null;
            }
            mypen = null;
            mybrush = null;
            drawingVisual.Children.Clear();
            drawingVisual.Drawing.Children.Clear();
            drawingVisual = null;
            if (PointList != null) PointList.Clear();
            _children.Clear();
        }
        ~BaseElement()
        {
            Dispose(false);
        }
        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public Rect Rect
        {
            get
            {
                return new Rect(MoveX, MoveY, Width, Height);
            }
        }
        /// <summary>
        /// Resizes the element to match its parent item. It is subscribed when the element becomes
        /// selected.
        /// </summary>
        private void Ele_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            IDesignedItembase itembase = this.Parent as IDesignedItembase;
            SetSize(itembase.Width, itembase.Height);
        }
        
        public bool IsSelected
        {
            get
            {
                return this._IsSelected;
            }
            set
            {
                // Every change refreshes the view model's snapshot. Deselecting bakes the view
                // model's Rotation into the geometry, resets Rotation to 0, and stores the
                // resulting size as FixedWidth/FixedHeight.
                _IsSelected = value;
                vm.PropertyVisualBase = GetProperty();
                if (!value)
                {
                    SetRotateTranform((double)(DataContext as BaseElementViewModel).Rotation);//图形旋转
                    (DataContext as BaseElementViewModel).Rotation = 0;

                    (DataContext as BaseElementViewModel).FixedWidth = Width;
                    (DataContext as BaseElementViewModel).FixedHeight = Height;
                }
                else
                {
                    IDesignedItembase itembase = this.Parent as IDesignedItembase;
                    if (itembase != null)
                    {
                        // Removing the handler before adding it keeps a single subscription when
                        // the element is selected more than once.
                        itembase.SizeChanged -= Ele_SizeChanged;
                        itembase.SizeChanged += Ele_SizeChanged;
                    }
                }
                
            }
        }
        public long Id { get {
                return objectId;
            } set {
                objectId = value;
            } }
        //缓存绘图图元
        private readonly ImageBrush ib;
    }

    /// <summary>
    /// View model for plain elements. It always reports that aspect ratio is kept, whatever value
    /// is assigned, and its minimum size is 1x1.
    /// </summary>
    public class BaseElementViewModel : ElementViewModelBase
    {
        public override ElementType Type { get { return ElementType.Base; } }
        public override ToolType ToolType { get => ToolType.Base; set => base.ToolType = value; }
        public override bool KeepAspectRatio { get => true; set => base.KeepAspectRatio = value; }
        public Thickness InnerMargin = new Thickness(0, 0, 0, 0);
        public BaseElementViewModel(double width, double height)
        {
            FixedWidth = width;
            FixedHeight = height;

            MinWidth = 1;
            MinHeight = 1;
        }
    }
    /// <summary>
    /// Holds child view models and width/height factors that start at 1.
    /// </summary>
    public class BaseElementContainer : BaseElementViewModel
    {
        public List<BaseElementViewModel> BaseElements = new List<BaseElementViewModel>();
        public double WidthFactor = 1;
        public double HeightFactor = 1;
        public BaseElementContainer(double width, double height) : base(width, height)
        {
        }
    }
}
