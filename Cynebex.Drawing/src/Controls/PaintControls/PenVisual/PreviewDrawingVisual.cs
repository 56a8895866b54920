/*
 * Base for drawing visuals that grow a stroke point by point: the constructor seeds the point list
 * with the first point and adds an inner DrawingVisual dv as the only child, and subclasses draw
 * as points arrive through AddPoint, whose LastOne flag marks the final point. Dispose clears dv,
 * the children and the points and nulls pen and dv; the guard flag prevents a second pass.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Window = System.Windows.Window;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
  public abstract class PreviewDrawingVisual : DrawingVisual, IDisposable
  {

    #region fields

    /// <summary>
    /// 用于画图
    /// </summary>
    public double PenThickness;

    public DrawingVisual dv;

    protected Pen mypen;

    protected List<Object> _deviceList;

    protected List<Point> _pointList;

    public List<Point> PointList
    {
      get
      {
        return _pointList;
      }
    }

    public PathGeometry pg;

    #endregion

    #region construcation

    public PreviewDrawingVisual(Point point)
    {
      _pointList = new List<Point>();
      _pointList.Add(point);
      dv = new DrawingVisual();
      this.Children.Add(dv);

    }

    #endregion

    #region abastract method

    /// <summary>
    /// Subclasses add p to the stroke and redraw; LastOne is true for the final point.
    /// </summary>
    public abstract void AddPoint(Point p, bool LastOne = false);

    #endregion

    #region IDispose
    public bool disposedValue = false;


    protected virtual void Dispose(bool disposing)
    {
      if (!disposedValue)
      {
        if (disposing)
        {
          this.BaseDispose();
        }
        disposedValue = true;
      }
    }

    /// <summary>
    /// Not virtual, unlike the BaseElement version, so subclasses extend cleanup through
    /// Dispose(bool).
    /// </summary>
    protected void BaseDispose()
    {

      mypen = null;

      if (dv != null)
      {
        dv.Children.Clear();
      }
      dv = null;
      this.Children.Clear();

      if (PointList != null)
      {
        PointList.Clear();
      }
    }

    ~PreviewDrawingVisual()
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

  }
}
