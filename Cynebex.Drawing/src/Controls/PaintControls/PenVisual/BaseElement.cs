/*
 * Wraps one DrawingVisual as the only visual child of a framework element and redraws it through a
 * clip geometry and a matrix transform, so subclasses only supply Draw(DrawingContext) and
 * GetProperty. SetClip, SetRotateTranform and SetSize each rewrite PathGeometryClip and
 * DrawingVisualTranForm together, shift MoveX/MoveY so the content stays in place on the canvas,
 * render again and update Width and Height from the new bounds. Within this class vm is only
 * assigned by Draw or DrawFirst, which also make it the DataContext and bind CanvasZindex to its
 * FixedLayer, so IsSelected and SerializeData rely on one of them having run. A preview mouse-down
 * takes the element out of its IDesignerCanvas parent and re-adds it through AddElement; once
 * selected, size changes of an IDesignedItembase parent are forwarded to SetSize.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Cynebex.Resource.Resources.Controls;
using Cynebex.Whiteboard.ViewModel;
using Cynebex.Data.Model;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
  /// <summary>
  /// the base of all the elements,Eg : Text , Image ,Graphical or the contatiner of pen
  /// </summary>
  public class BaseElement : FrameworkElement, IDisposable
  {
    #region zIndex
    /// <summary>
    /// Defaults to -1; the callback copies every new value into Panel.SetZIndex, so the FixedLayer
    /// binding set in Draw decides stacking order inside the parent panel.
    /// </summary>
    static private DependencyProperty CanvasZindexProperty = DependencyProperty.Register("CanvasZindex", typeof(int), typeof(BaseElement), new PropertyMetadata(-1, CanvasZindexPropertyCallBack));

    private static void CanvasZindexPropertyCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Only BaseElement instances are handled; any other object the property is set on is
      // ignored.
      if (d is BaseElement element)
      {
        Panel.SetZIndex(element, (int)e.NewValue);
      }
    }

    public int CanvasZindex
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
    #endregion
    #region fields

    /// <summary>
    /// Holds just drawingVisual; VisualChildrenCount and GetVisualChild expose it so WPF lays out
    /// and renders it as this element's child.
    /// </summary>
    private VisualCollection _children;

    private long objectId;

    /// <summary>
    /// 用于画图
    /// </summary>
    public double PenThickness;
    /// <summary>
    /// 用于画图
    /// </summary>
    public Color PenColor;

    //指示该object是否位于选中状态
    private bool _IsSelected = false;
    /// <summary>
    /// 记录鼠标走过的点，用于笔画
    /// </summary>
    public List<Point> PointList;

    /// <summary>
    /// Offset of the element on the canvas; SetClip and HitTest subtract it to bring canvas
    /// geometry into local space, and the clip and rotate methods shift it to cancel the content
    /// translation they apply.
    /// </summary>
    public double MoveX, MoveY;

    /// <summary>
    /// angle grows with each SetRotateTranform call and is what GetProperty overrides store;
    /// renderangle is only kept for the RenderAngle getter.
    /// </summary>
    protected double angle, renderangle;

    public DrawingVisual drawingVisual;

    public int Zindex;

    protected Brush mybrush;

    protected Pen mypen;

    /// <summary>
    /// Clip in local, untransformed coordinates: every redraw pushes it before
    /// DrawingVisualTranForm. When null, HitTest returns false, Bounds is empty and SetSize does
    /// nothing.
    /// </summary>
    public PathGeometry PathGeometryClip;

    public bool IsLocked = false;

    public bool TopMost;

    /// <summary>
    /// Starts as identity; SetClip appends translations, SetRotateTranform a rotation plus
    /// translation and SetSize a scale, so these calls compose in the order they are made.
    /// </summary>
    public MatrixTransform DrawingVisualTranForm;

    public bool Locked;

    public ElementViewModelBase vm;

    private readonly ImageBrush ib;

    #endregion

    #region public methods

    /// <summary>
    /// store the data
    /// </summary>
    public void SerializeData()
    {
      // The base GetProperty returns null, so without an override this stores null; vm must
      // already exist.
      vm.PropertyVisualBase = (IPropertyVisualBase)GetProperty();
    }

    public long Id
    {
      get { return objectId; }
      set { objectId = value; }
    }

    public bool IsSelected
    {
      get
      {
        return _IsSelected;
      }
      set
      {
        // The flag is stored before GetProperty runs, so the snapshot written to vm holds the new
        // selection state.
        _IsSelected = value;

        vm.PropertyVisualBase = (IPropertyVisualBase)this.GetProperty();

        //如果变成没选中状态需要把旋转属性转移
        if (value == false)
        {
            // On deselect, the rotation kept in the view model is baked into clip and content by
            // SetRotateTranform, then reset to 0, and the current size becomes the fixed size;
            // DataContext must be a BaseElementViewModel.
            this.SetRotateTranform((double)((this.DataContext as BaseElementViewModel).Rotation));
            (this.DataContext as BaseElementViewModel).Rotation = 0;
            (this.DataContext as BaseElementViewModel).FixedWidth = this.Width;
            (this.DataContext as BaseElementViewModel).FixedHeight = this.Height;
        }
        else
        {
          var designerItem = this.Parent as IDesignedItembase;
          if (designerItem != null)
          {
            // Removing before adding keeps repeated selections from attaching the handler more
            // than once.
            designerItem.SizeChanged -= Ele_SizeChanged;
            designerItem.SizeChanged += Ele_SizeChanged;
          }
        }
      }
    }

    public Thickness PreviousMargin { set; get; }

    public Rect Rect
    {
      // Canvas-space box, e.g. MoveX 10, MoveY 20, Width 50, Height 30 gives (10, 20, 50, 30).
      get { return new Rect(this.MoveX, this.MoveY, this.Width, this.Height); }
    }

    #endregion

    #region construction

    public BaseElement()
    {
      // Passing this as parent makes drawingVisual a visual child of the element once added below.
      _children = new VisualCollection(this);

      drawingVisual = new DrawingVisual();

      _children.Add(drawingVisual);

      ib = new ImageBrush();

      this.SnapsToDevicePixels = true;

      DrawingVisualTranForm = new MatrixTransform(1, 0, 0, 1, 0, 0);

      Cursor = Cursors.SizeAll;

      // PreviewMouseDown tunnels, so selection runs before any child or bubbling handler sees the
      // press.
      PreviewMouseDown += BaseElement_MouseDown;
    }

    private void BaseElement_MouseDown(object sender, MouseButtonEventArgs e)
    {
       this.SelectedItem();
    }
    #endregion

    //Selected选中添加到canvas上
    public void SelectedItem()
    {
      // Runs only while unselected and only when the visual parent is an IDesignerCanvas;
      // otherwise nothing changes.
      if (!this.IsSelected)
      {
        IDesignerCanvas backgoround = VisualTreeHelper.GetParent(this) as IDesignerCanvas;
        if (backgoround == null)
        {
          return;
        }
        // Local bounds of the drawn content, then the same bounds mapped into canvas space so any
        // transform on the way is included.
        Rect rect = VisualTreeHelper.GetDescendantBounds(this);
        Rect newRect = this.TransformToAncestor(backgoround as Visual).TransformBounds(rect);
        // Removed first because a visual can have only one parent before AddElement re-adds it.
        backgoround.Children.Remove(this);
        // A TextElement keeps its own Width and Height; other elements are sized to the local
        // drawn bounds while the canvas-space size goes to AddElement. In both cases the old
        // margin is kept in PreviousMargin and then zeroed, leaving position to the rect passed
        // in.
        if (this.GetType() == typeof(TextElement))
        {
          backgoround.AddElement(this, new Rect(this.Margin.Left, this.Margin.Top, this.Width, this.Height), false, false);
          this.PreviousMargin = this.Margin;
          this.Margin = new Thickness(0);
        }
        else
        {
          this.Width = rect.Width;
          this.Height = rect.Height;
          backgoround.AddElement(this, new Rect(this.Margin.Left, this.Margin.Top, newRect.Width, newRect.Height), false, false);
          this.PreviousMargin = this.Margin;
          this.Margin = new Thickness(0);
        }
      }
    }

    #region overrided methods

    public double RenderAngle
    {
      set
      {
        renderangle = value;
        // Rotates about the current rendered centre and replaces any RenderTransform, e.g.
        // ActualWidth 100 and ActualHeight 40 rotate around (50, 20); the clip, transform and
        // angle are untouched.
        double cx = this.ActualWidth / 2;
        double cy = this.ActualHeight / 2;
        RotateTransform rt = new RotateTransform();
        rt.CenterX = cx;
        rt.CenterY = cy;
        rt.Angle = value;
        RenderTransform = rt;
      }
      get
      {
        return renderangle;
      }
    }
    public double Angle
    {
      get
      {
        return angle;
      }
      set
      {
        angle = value;
      }
    }

    /// <summary>
    /// Draw, DrawFirst, SetRotateTranform and SetSize render through this hook, so an override
    /// changes where they draw.
    /// </summary>
    protected virtual DrawingContext RenderOpen()
    {
      return drawingVisual.RenderOpen();
    }

    protected override int VisualChildrenCount
    {
      get { return _children.Count; }
    }

    protected override Visual GetVisualChild(int index)
    {
      if (index < 0 || index >= _children.Count)
      {
        throw new ArgumentOutOfRangeException();
      }

      return _children[index];
    }



    /// <summary>
    /// The clip is pushed before the transform, so it stays fixed in local space while the content
    /// moves under it. An empty drawing collapses the size to 0.
    /// </summary>
    public void Draw()
    {
      using (DrawingContext dc = RenderOpen())
      {
        dc.PushClip(PathGeometryClip);
        dc.PushTransform(DrawingVisualTranForm);
        this.Draw(dc);
        dc.Pop();
      }
      if (drawingVisual.Drawing.Bounds.IsEmpty)
      {
        this.Width = 0;
        this.Height = 0;
      }

      // Without a DataContext the size is taken to the right and bottom edges of the drawing, e.g.
      // bounds (5, 8, 40, 20) give Width 45 and Height 28, and a new view model of that size
      // becomes DataContext.
      if (this.DataContext == null)
      {
        if (drawingVisual.Drawing.Bounds.IsEmpty)
        {
          this.Width = 0;
          this.Height = 0;
        }
        else
        {
          this.Width = drawingVisual.Drawing.Bounds.Width + drawingVisual.Drawing.Bounds.Left;
          this.Height = drawingVisual.Drawing.Bounds.Height + drawingVisual.Drawing.Bounds.Top;
        }

        vm = new BaseElementViewModel(this.Width, this.Height);

        this.DataContext = vm;
      }
      // Set on every call, so it binds to FixedLayer of whatever DataContext is current.
      Binding binding = new Binding("FixedLayer");
      this.SetBinding(CanvasZindexProperty, binding);
    }

    /// <summary>
    /// Unlike Draw, pushes no clip, does not check for empty bounds and always replaces vm and
    /// DataContext.
    /// </summary>
    public void DrawFirst()
    {
      using (DrawingContext dc = RenderOpen())
      {
        dc.PushTransform(DrawingVisualTranForm);
        this.Draw(dc);
        dc.Pop();
      }

      this.Width = drawingVisual.Drawing.Bounds.Width + drawingVisual.Drawing.Bounds.Left;
      this.Height = drawingVisual.Drawing.Bounds.Height + drawingVisual.Drawing.Bounds.Top;

      vm = new BaseElementViewModel(Width, Height);

      this.DataContext = vm;
      Binding binding = new Binding("FixedLayer");
      this.SetBinding(CanvasZindexProperty, binding);
    }


    public virtual bool SetClip(Geometry geometry)
    {
      // Erases a region: the canvas-space geometry is cut to the element box padded 1 px each
      // side, moved into local space and excluded from the current clip.
      PathGeometry newPG = Geometry.Combine(geometry, new RectangleGeometry(new Rect(MoveX - 1, MoveY - 1, Width + 2, Height + 2)), GeometryCombineMode.Intersect, new TranslateTransform(-MoveX, -MoveY));

      PathGeometry rt = Geometry.Combine(this.PathGeometryClip, newPG, GeometryCombineMode.Exclude, null);

      // The remaining clip is shifted so its top-left lands at the origin, e.g. bounds starting at
      // (10, 5) give xx -10 and yy -5.
      double xx = -rt.Bounds.Left, yy = -rt.Bounds.Top;

      this.PathGeometryClip = Geometry.Combine(rt, new RectangleGeometry(), GeometryCombineMode.Union, new TranslateTransform(xx, yy));

      // If the shifted clip still starts more than 1 px from the origin, that leftover offset is
      // added to the shift and the clip rebuilt from rt.
      if (rt.Bounds != Rect.Empty)
        if (this.PathGeometryClip.Bounds.Left > 1 || this.PathGeometryClip.Bounds.Top > 1)
        {
          xx -= PathGeometryClip.Bounds.Left;
          yy -= PathGeometryClip.Bounds.Top;
          this.PathGeometryClip = Geometry.Combine(rt, new RectangleGeometry(), GeometryCombineMode.Union, new TranslateTransform(xx, yy));
        }


      // The content gets the same shift as the clip so the drawing stays aligned with it.
      Matrix m = DrawingVisualTranForm.Matrix;
      m.Translate(xx, yy);
      DrawingVisualTranForm.Matrix = m;
      using (DrawingContext dc = this.drawingVisual.RenderOpen())
      {
        dc.PushClip(PathGeometryClip);
        dc.PushTransform(DrawingVisualTranForm);
        Draw(dc);
        dc.Pop();
      }


      // Returns false with zero size when less than 2 px of clip or drawing remains in either
      // direction.
      if (PathGeometryClip.Bounds.IsEmpty || PathGeometryClip.Bounds.Width < 2 || PathGeometryClip.Bounds.Height < 2)
      {
        this.Width = 0;
        this.Height = 0;

        return false;
      }
      if (drawingVisual.Drawing.Bounds.IsEmpty || drawingVisual.Drawing.Bounds.Height < 2 || drawingVisual.Drawing.Bounds.Width < 2)
      {
        this.Width = 0;
        this.Height = 0;
        return false;
      }


      Width = PathGeometryClip.Bounds.Width;
      Height = PathGeometryClip.Bounds.Height;
      // Moving the element back by the shift keeps the content where it was on the canvas, e.g. xx
      // -10 moves MoveX right by 10.
      MoveX -= xx;
      MoveY -= yy;

      return true;
    }

    /// <summary>
    /// Rotates clip and content about the element centre and grows the element to the rotated
    /// bounding box. ox and oy start at half the growth and are corrected by pg2's offset; e.g.
    /// 100x50 turned 90 degrees gives a 50x100 box, ox -25 and oy 25, so MoveX rises by 25 and
    /// MoveY falls by 25, keeping the centre at MoveX+50.
    /// </summary>
    public virtual void SetRotateTranform(double angle)
    {
      double ox, oy;

      RotateTransform rt1 = new RotateTransform(angle, Width / 2, Height / 2);

      PathGeometry pg1 = Geometry.Combine(this.PathGeometryClip, new RectangleGeometry(), GeometryCombineMode.Union, null);

      pg1.Transform = rt1;

      Rect rect = pg1.Bounds;

      ox = (rect.Width - Width) / 2;
      oy = (rect.Height - Height) / 2;


      TranslateTransform tt = new TranslateTransform(ox, oy);
      PathGeometry pg2 = Geometry.Combine(pg1, new RectangleGeometry(), GeometryCombineMode.Union, tt);
      ox -= pg2.Bounds.Left;
      oy -= pg2.Bounds.Top;
      tt.X = ox;
      tt.Y = oy;

      this.PathGeometryClip = Geometry.Combine(pg1, new RectangleGeometry(), GeometryCombineMode.Union, tt);

      MoveX -= ox;
      MoveY -= oy;


      // The content matrix gets the same rotation centre and offset as the clip so both stay
      // aligned.
      Matrix m = this.DrawingVisualTranForm.Matrix;
      m.RotateAt(angle, Width / 2, Height / 2);
      m.Translate(ox, oy);
      DrawingVisualTranForm.Matrix = m;


      // Draw overrides reading angle see it after this first increment; another is added after
      // rendering.
      this.angle += angle;

      this.Height = rect.Height;
      this.Width = rect.Width;

      using (DrawingContext dc = this.RenderOpen())
      {
        dc.PushClip(PathGeometryClip);
        dc.PushTransform(DrawingVisualTranForm);
        this.Draw(dc);
        dc.Pop();
      }
      this.angle += angle;
    }

    /// <summary>
    /// Like the single-argument overload, but the rotation centre is half of pg_rect's width and
    /// height, and pg_rect is unioned into the clip so the rotated box covers both; ox and oy still
    /// use the element's own size.
    /// </summary>
    public virtual void SetRotateTranform(double angle, Rect pg_rect)
    {
      double ox, oy;

      RotateTransform rt1 = new RotateTransform(angle, pg_rect.Width / 2, pg_rect.Height / 2);

      PathGeometry pg1 = Geometry.Combine(this.PathGeometryClip, new RectangleGeometry(pg_rect), GeometryCombineMode.Union, null);

      pg1.Transform = rt1;

      Rect rect = pg1.Bounds;

      ox = (rect.Width - Width) / 2;

      oy = (rect.Height - Height) / 2;

      TranslateTransform tt = new TranslateTransform(ox, oy);
      PathGeometry pg2 = Geometry.Combine(pg1, new RectangleGeometry(pg_rect), GeometryCombineMode.Union, tt);
      ox -= pg2.Bounds.Left;
      oy -= pg2.Bounds.Top;
      tt.X = ox;
      tt.Y = oy;

      this.PathGeometryClip = Geometry.Combine(pg1, new RectangleGeometry(pg_rect), GeometryCombineMode.Union, tt);

      MoveX -= ox;
      MoveY -= oy;

      Matrix m = this.DrawingVisualTranForm.Matrix;

      m.RotateAt(angle, pg_rect.Width / 2, pg_rect.Height / 2);
      m.Translate(ox, oy);

      DrawingVisualTranForm.Matrix = m;


      this.angle += angle;

      this.Height = rect.Height;
      this.Width = rect.Width;

      using (DrawingContext dc = this.RenderOpen())
      {
        dc.PushClip(PathGeometryClip);
        dc.PushTransform(DrawingVisualTranForm);
        this.Draw(dc);
        dc.Pop();
      }
      this.angle += angle;
    }

    /// <summary>
    /// Scale factors are new size over current size, e.g. Width 200 to 100 gives 0.5; Width and
    /// Height must be nonzero for finite factors.
    /// </summary>
    public virtual void SetSize(double newWidth, double newHeight)
    {
      if (null == this.PathGeometryClip)
        return;
      ScaleTransform st = new ScaleTransform(newWidth / this.Width, newHeight / this.Height);

      double scalWidth = newWidth / this.Width;

      double scalHeight = newHeight / this.Height;

      PathGeometry old = Geometry.Combine(this.PathGeometryClip, new RectangleGeometry(), GeometryCombineMode.Union, null);
      old.Transform = st;
      Rect rt = old.Bounds;

      // Setting the transform and then combining bakes the scale into plain geometry, so later
      // operations start from an untransformed clip.
      PathGeometryClip.Transform = st;

      PathGeometry pg2 = Geometry.Combine(this.PathGeometryClip, new RectangleGeometry(), GeometryCombineMode.Union, null);

      Matrix m = DrawingVisualTranForm.Matrix;
      // Scaling about (0, 0) after the existing transforms keeps content anchored at the element's
      // top-left, matching the clip.
      m.ScaleAt(scalWidth, scalHeight, 0, 0);

      DrawingVisualTranForm.Matrix = m;

      PathGeometryClip = Geometry.Combine(pg2, new RectangleGeometry(), GeometryCombineMode.Union, null);


      using (DrawingContext dc = this.RenderOpen())
      {
        dc.PushClip(PathGeometryClip);
        dc.PushTransform(DrawingVisualTranForm);
        this.Draw(dc);
        dc.Pop();
      }

      // Multiplying by the factor lands exactly on newWidth and newHeight.
      Width *= scalWidth;

      Height *= scalHeight;
    }
    #endregion

    #region virtual methods
    public virtual void Draw(DrawingContext dc)
    {

    }

    /// <summary>
    /// The base returns null; SerializeData and IsSelected cast whatever an override returns.
    /// </summary>
    public virtual PropertyVisualBase GetProperty()
    {
      return null;
    }

    /// <summary>
    /// The canvas-space geometry is cut to the element box and moved into local space; a hit needs
    /// an unlocked element, overlap with the box, drawn content, a non-empty clip and some
    /// intersection with the clip's fill.
    /// </summary>
    public virtual bool HitTest(Geometry geometry)
    {
      if (IsLocked) return false;
      if (PathGeometryClip == null)
      {
        return false;
      }

      PathGeometry pg = Geometry.Combine(geometry, new RectangleGeometry(new Rect(MoveX, MoveY, Width, Height)), GeometryCombineMode.Intersect, new TranslateTransform(-MoveX, -MoveY));

      if (pg.Bounds.IsEmpty)
      {
        return false;
      }

      if (drawingVisual.Drawing.Bounds.IsEmpty)
      {
        return false;
      }

      if (!PathGeometryClip.Bounds.IsEmpty)
      {
        if (PathGeometryClip.FillContainsWithDetail(pg) == IntersectionDetail.Empty)
        {
          return false;
        }
        return true;
      }

      return false;
    }

    /// <summary>
    /// 取的元素的四边形,result in device coordinates
    /// </summary>
    public virtual Rect Bounds
    {
      // Returned in the element's own coordinates, not offset by MoveX/MoveY.
      get
      {
        if (PathGeometryClip == null)
        {
          return Rect.Empty;
        }
        return PathGeometryClip.Bounds;
      }
    }
    #endregion

    #region IDispose
    /// <summary>
    /// Guards Dispose so BaseDispose runs at most once.
    /// </summary>
    public bool disposedValue = false;


    protected virtual void Dispose(bool disposing)
    {
      if (!disposedValue)
      {
        if (disposing)
        {
          // Only an explicit Dispose reaches this; the finalizer passes false and skips the
          // cleanup.
          this.BaseDispose();
        }
        disposedValue = true;
      }
    }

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

      // After this drawingVisual is null, so no draw or transform method may be called on the
      // element.
      drawingVisual = null;

      if (PointList != null)
      {
        PointList.Clear();
      }
      _children.Clear();
    }

    ~BaseElement()
    {
      Dispose(false);
    }


    public virtual void Dispose()
    {
      // do not add code here. Use the Dispose(bool) method 
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region Event_SizeChanged
    private void Ele_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      var designedItemBase = this.Parent as IDesignedItembase;
      // Drives SetSize with the parent's size, so the content scales by new size over current
      // size.
      this.SetSize(designedItemBase.Width, designedItemBase.Height);
    }
    #endregion
  }

  /// <summary>
  /// Starts with the given fixed size and a 1x1 minimum; Type is always BaseElement, and the
  /// ToolType and KeepAspectRatio getters always return Magic and true even though their setters
  /// pass values to the base.
  /// </summary>
  public class BaseElementViewModel : Cynebex.Whiteboard.ViewModel.ElementViewModelBase
  {
    public Thickness InnerMargin = new Thickness(0, 0, 0, 0);
    public BaseElementViewModel(double width, double height)
    {
      this.FixedWidth = width;
      this.FixedHeight = height;
      this.MinWidth = 1;
      this.MinHeight = 1;
    }

    public override ElementType Type
    {
      get { return ElementType.BaseElement; }
    }

    public override ToolType ToolType
    {
      get { return ToolType.Magic; }
      set
      {
        base.ToolType = value;
      }
    }

    public override bool KeepAspectRatio
    {
      get { return true; }
      set
      {
        base.KeepAspectRatio = value;
      }
    }

  }

  public class BaseElementContainer : BaseElementViewModel
  {
    public List<BaseElementViewModel> BaseElements = new List<BaseElementViewModel>();
    /// <summary>
    /// Both factors start at 1, which means no scaling.
    /// </summary>
    public double WidthFactor = 1;
    public double HeightFactor = 1;

    public BaseElementContainer(double width, double height) : base(width, height) { }

  }
}
