/*
 * Defines the property snapshots that HistoryChange stores for undo and redo, with one
 * serializable class per kind of drawn element. All of them inherit PropertyVisualBase's ID,
 * position, size, angle, lock, ZIndex, TopMost, clip and transform fields. Each subclass copies
 * itself field by field in Clone, rebuilding any point list. CreateBaseElement constructs the
 * matching BaseElement from the snapshot and, for every class except PropertyVisualNone, draws it.
 * Compare tests the runtime type, except in PropertyVisualNone, which compares IDs. Snapshots
 * holding point lists clear them in Dispose, and their Close methods call Dispose(true) directly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cynebex.Data.Model;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Common
{
    /// <summary>
    /// 属性类1，
    /// 作用：这个类用于存储每个画笔的画笔属性
    /// </summary>
    [Serializable]
    public abstract class PropertyVisualBase : IDisposable, IPropertyVisualBase
    {
        /// <summary>
        /// ID字段，这个字段记录画笔的唯一标识。
        /// 2013-10-24
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// 选择的字段
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Selected = false;
        /// <summary>
        /// 画笔粗细
        /// </summary>
        public double StrokeThickness;
        /// <summary>
        /// 画笔角度
        /// </summary>
        public double Angle = 0d;
        /// <summary>
        /// 锁定属性
        /// </summary>
        public bool IsLocked = false;
        /// <summary>
        /// ZIndex属性
        /// </summary>
        public int ZIndex;
        /// <summary>
        /// 移动的X
        /// </summary>
        public double MoveX;
        /// <summary>
        /// 移动的Y
        /// </summary>
        public double MoveY;
        /// <summary>
        /// 裁剪的
        /// </summary>
        public string Clip;
        /// <summary>
        /// 宽
        /// </summary>
        public double Width;
        /// <summary>
        /// 高
        /// </summary>
        public double Height;
        /// <summary>
        /// 图片的字节集(填充是)
        /// </summary>
        public byte[] ImgByte;
        /// <summary>
        /// 置顶
        /// </summary>
        public bool TopMost;
        /// <summary>
        /// 缩放平面
        /// </summary>
        public Matrix DrawingvisualTransformMatrix;
        #region 虚方法
        /// <summary>
        /// 比较方法
        /// </summary>
        public abstract bool Compare(IPropertyVisualBase ph);
        /// <summary>
        /// 创建BaseElement元素方法......
        /// </summary>
        /// <returns></returns>
        public abstract object CreateBaseElement();
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回一个PropertyVisualBase子类</returns>
        public abstract IPropertyVisualBase Clone();
        #endregion 虚方法

        #region 析构函数
        /// <summary>
        /// 析构函数
        /// </summary>
        ~PropertyVisualBase()
        {
            // Overrides do their work only when disposing is true, so finalization releases
            // nothing.
            Dispose(false);
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        public void Dispose()
        {
            // The release runs first, and the finalizer is then suppressed. The Close methods call
            // Dispose(true) alone and leave the finalizer registered.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion 析构函数
    }

    /// <summary>
    /// 空属性类
    /// </summary>
    [Serializable]
    public class PropertyVisualNone : PropertyVisualBase
    {
        #region 方法
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回一个PropertyVisualBase子类</returns>
        public override IPropertyVisualBase Clone()
        {
            // Copies only the ID, the one value an empty snapshot carries.
            return new PropertyVisualNone { ID = this.ID };
        }

        /// <summary>
        /// 比较方法，只有ID的比较。
        /// </summary>
        /// <param name="ph">比较的对象</param>
        /// <returns>返回bool</returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Equal IDs are the only test. The argument's type is not checked, so any snapshot
            // with the same ID compares true, and a null ph throws NullReferenceException.
            if (ph.ID == this.ID)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建对象的方法
        /// </summary>
        public override object CreateBaseElement()
        {
            // Returns a NoneElement carrying only the ID, without calling Draw.
            return new NoneElement() { Id = this.ID };
        }
        #endregion 方法        
    }

    /// <summary>
    /// 线条的属性
    /// </summary>
    [Serializable]
    public class PropertyVisualLine : PropertyVisualBase
    {
        /// <summary>
        /// 点的集合
        /// </summary>
        public List<Point> PointList;

        /// <summary>
        /// 笔的颜色
        /// </summary>
        public string penColor;

        /// <summary>
        /// 笔的粗细
        /// </summary>
        public double penThickness;

        /// <summary>
        /// Passed unchanged to LineElement's constructor by CreateBaseElement, and copied by Clone.
        /// </summary>
        public bool IsLight = false;

        /// <summary>
        /// 尾部
        /// </summary>
        public int EndArrowCount = 0;
        #region 方法
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回一个PropertyVisualLine</returns>
        public override IPropertyVisualBase Clone()
        {
            // Fields are copied by assignment. Matrix is a struct and is copied, while Clip and
            // penColor are shared references to immutable strings.
            PropertyVisualLine pvl = new PropertyVisualLine
            {
                ID = this.ID,
                IsLocked = this.IsLocked,
                Selected = this.Selected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                penColor = this.penColor,
                penThickness = this.penThickness,
                DrawingvisualTransformMatrix = this.DrawingvisualTransformMatrix,
                IsLight = this.IsLight,
                EndArrowCount=this.EndArrowCount
                ,TopMost=this.TopMost
                , Clip = Clip

            };
            // The point list is rebuilt point by point so the clone owns a separate list, and
            // Dispose on either copy leaves the other's points in place. The source PointList must
            // be non-null, so a snapshot that has been disposed cannot be cloned.
            pvl.PointList = new List<Point>();
            foreach (Point p in PointList)
            {
                pvl.PointList.Add(new Point(p.X, p.Y));
            }
            return pvl;
        }

        /// <summary>
        /// 比较方法
        /// </summary>
        /// <param name="ph">比较的对象</param>
        /// <returns>返回bool</returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Returns true for any PropertyVisualLine regardless of its points, color or position.
            // The test is an exact type match, so a subclass of PropertyVisualLine compares false,
            // and a null ph throws.
            if (ph.GetType() == typeof(PropertyVisualLine))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建对象
        /// </summary>
        public override object CreateBaseElement()
        {
            // penColor text is converted through MyMath.String2color. Points, IsLight, Clip and
            // EndArrowCount go to the constructor, and the rest goes through the initializer. The
            // nested DrawingVisualTranForm initializer sets Matrix on the transform object the
            // constructor created instead of replacing that object.
            LineElement lineElement = new LineElement(penThickness, MyMath.String2color(penColor), PointList, this.IsLight, this.Clip, this.EndArrowCount)
            {
                Id = this.ID,
                IsLocked = this.IsLocked,
                Width = this.Width,
                Height = this.Height,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY, DrawingVisualTranForm = { Matrix = DrawingvisualTransformMatrix }
            };
            // Drawn only after every property is assigned, so the rendering uses the restored size
            // and transform.
            lineElement.Draw();
            return lineElement;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A snapshot whose list is already null, as after a first Dispose, is passed over.
                PointList?.Clear();
                PointList = null;
            }
        }
        /// <summary>
        /// 调用Dispose方法释放
        /// </summary>
        public void Close()
        {
            // Calls Dispose(true) without GC.SuppressFinalize, so the finalizer still runs later
            // but does nothing, because it passes false.
            this.Dispose(true);
        }
        #endregion 方法 
    }

    /// <summary>
    /// 荧光属性类
    /// </summary>
    [Serializable]
    public class PropertyVisualGpa : PropertyVisualBase
    {
        /// <summary>
        /// 点的集合
        /// </summary>
        public List<Point> PointList;
        /// <summary>
        /// 背景色
        /// </summary>
        public string penColor;
        /// <summary>
        /// 笔粗细
        /// </summary>
        public double penThickness;
        #region 方法
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回一个PropertyVisualGpa</returns>
        public override IPropertyVisualBase Clone()
        {
            // Copies the same shared fields as the line snapshot, plus this class's color and
            // thickness.
            PropertyVisualGpa gpa = new PropertyVisualGpa
            {
                ID = this.ID,
                IsLocked = this.IsLocked,
                Selected = this.Selected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height, TopMost = TopMost,
                penColor = this.penColor,
                DrawingvisualTransformMatrix = this.DrawingvisualTransformMatrix,
                penThickness = this.penThickness,
                Clip = Clip
            };
            // A separate point list gives the clone its own copy, which it can clear without
            // touching the source. It requires a non-null source list.
            gpa.PointList = new List<Point>();
            foreach (Point p in PointList)
            {
                gpa.PointList.Add(new Point(p.X, p.Y));
            }
            return gpa;
        }

        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="ph">比较的对象</param>
        /// <returns>返回bool</returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // An exact type test. Points, color and position are not compared.
            if (ph.GetType() == typeof(PropertyVisualGpa))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建
        /// </summary>
        public override object CreateBaseElement()
        {
            // Width and Height are passed to CustomGpaElement's constructor here, while most other
            // snapshots set them in the initializer. The color string is converted through
            // MyMath.String2color.
            CustomGpaElement element = new CustomGpaElement(this.Width, this.Height, this.penThickness, MyMath.String2color(penColor), PointList, this.Clip)
            {
                Id = this.ID,
                IsLocked = this.IsLocked,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY, DrawingVisualTranForm = { Matrix = DrawingvisualTransformMatrix }
            };
            // Drawn after every property, including the transform matrix, has been assigned.
            element.Draw();
            return element;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Passes over a PointList that is already null, as on a second Dispose.
                PointList?.Clear();
                PointList = null;
            }
        }

        /// <summary>
        /// 方便释放的方法
        /// </summary>
        public void Close()
        {
            // Calls Dispose(true) directly and leaves finalization registered.
            Dispose(true);
        }
        #endregion 方法
    }

    /// <summary>
    /// 刷子属性类
    /// </summary>
    [Serializable]
    public class PropertyVisualBrush : PropertyVisualBase
    {
        /// <summary>
        /// 笔画粗细
        /// </summary>
        public double penThickness;

        /// <summary>
        /// 点的集合
        /// </summary>
        public List<Point> PointList;
        /// <summary>
        /// 笔刷数据
        /// </summary>
        public byte[] brushData;

        #region 方法
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回一个PropertyVisualBrush</returns>
        public override IPropertyVisualBase Clone()
        {
            // Copies the shared fields and penThickness. The point list and brush bytes are copied
            // afterwards.
            PropertyVisualBrush pvb = new PropertyVisualBrush
            {
                ID = this.ID,
                IsLocked = this.IsLocked,
                Selected = this.Selected,
                Angle = this.Angle,
                DrawingvisualTransformMatrix = this.DrawingvisualTransformMatrix,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height, TopMost = TopMost,
                Clip = Clip,
                penThickness = penThickness
            };

            // Rebuilds the points into a list owned by the clone.
            pvb.PointList = new List<Point>();
            foreach (Point p in PointList)
            {
                pvb.PointList.Add(new Point(p.X, p.Y));
            }
            // brushData is copied into a new array of the same length, so the clone owns its
            // bytes. A null brushData, as after Dispose, makes Clone throw.
            pvb.brushData = new byte[brushData.Length];
            for (int i = 0; i < brushData.Length; i++)
            {
                pvb.brushData[i] = brushData[i];
            }
            return pvb;
        }

        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="ph">比较的对象</param>
        /// <returns>返回bool</returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Any PropertyVisualBrush compares true. The brush bytes and points play no part.
            if (ph.GetType() == typeof(PropertyVisualBrush))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建
        /// </summary>
        public override object CreateBaseElement()
        {
            // The brush bytes, point list, clip and penThickness go to BrushElement's constructor.
            // Id, lock, size, position, TopMost and the transform matrix are set through the
            // initializer.
            BrushElement element = new BrushElement(this.penThickness, this.brushData, PointList, this.Clip)
            {
                Id = this.ID,
                IsLocked = this.IsLocked,
                Width = this.Width,
                Height = this.Height,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY, DrawingVisualTranForm = { Matrix = DrawingvisualTransformMatrix }
            };
            // Drawn only once every property is in place.
            element.Draw();
            return element;
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The list is cleared and then dropped. The ?. operator passes over a list that is
                // already null, as on a second call.
                PointList?.Clear();
                PointList = null;
                // The brush array is released by dropping the reference; its bytes are not
                // cleared.
                brushData = null;
            }
        }
        /// <summary>
        /// 方便释放的方法，最终调用Dispose
        /// </summary>
        public void Close()
        {
            // Calls Dispose(true) directly, so finalization is not suppressed.
            Dispose(true);
        }
        #endregion 方法

    }

    /// <summary>
    /// 破折线属性类
    /// </summary>
    [Serializable]
    public class PropertyVisualDash : PropertyVisualBase
    {
        /// <summary>
        /// 点集
        /// </summary>
        public List<Point> PointList;

        /// <summary>
        /// 笔颜色
        /// </summary>
        public string penColor;

        /// <summary>
        /// 笔粗细
        /// </summary>
        public double penThickness;//笔画的粗细
        #region 方法
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回一个PropertyVisualDash</returns>
        public override IPropertyVisualBase Clone()
        {
            // Copies shared fields, color and thickness. The point list is copied after the
            // initializer.
            PropertyVisualDash pvd = new PropertyVisualDash
            {
                ID = this.ID,
                IsLocked = this.IsLocked,
                Selected = this.Selected,
                Angle = this.Angle,
                MoveY = this.MoveY,
                MoveX = this.MoveX,
                Width = this.Width,
                Height = this.Height, TopMost = TopMost,
                DrawingvisualTransformMatrix = this.DrawingvisualTransformMatrix,
                Clip = Clip,
                penColor = this.penColor,
                penThickness = this.penThickness//笔画的粗细
            };

            // Gives the clone its own list. It requires a non-null source PointList.
            pvd.PointList = new List<Point>();
            foreach (Point p in PointList)
            {
                pvd.PointList.Add(new Point(p.X, p.Y));
            }
            return pvd;
        }

        /// <summary>
        /// 比较方法
        /// </summary>
        /// <param name="ph">比较的对象</param>
        /// <returns>返回bool</returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // An exact type test that ignores every field value.
            if (ph.GetType() == typeof(PropertyVisualDash))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建
        /// </summary>
        public override object CreateBaseElement()
        {
            // The color string is converted through MyMath.String2color, then passed with
            // thickness, points and clip to DashElement's constructor.
            DashElement element = new DashElement(this.penThickness,MyMath.String2color(penColor), PointList, this.Clip)
            {
                Id = this.ID,
                IsLocked = this.IsLocked,
                Width = this.Width,
                Height = this.Height,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY, DrawingVisualTranForm = { Matrix = DrawingvisualTransformMatrix }
            };
            // Drawn after all properties, including the transform, are set.
            element.Draw();
            return element;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Passes over a list that is already null.
                PointList?.Clear();
                PointList = null;
            }
        }

        /// <summary>
        /// 方便释放的方法，最终调用Dispose
        /// </summary>
        public void Close()
        {
            // Calls Dispose(true) directly, leaving the finalizer registered.
            Dispose(true);
        }
        #endregion 方法
    }

    /// <summary>
    /// 纹理属性类
    /// </summary>
    [Serializable]
    public class PropertyVisualTexture : PropertyVisualBase
    {
        /// <summary>
        /// 点集合
        /// </summary>
        public List<Point> PointList;
        /// <summary>
        /// 纹理图片路径
        /// </summary>
        public string ImgPath;
        /// <summary>
        /// 笔的厚度
        /// </summary>
        public double penThickness;
        #region 方法
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回一个PropertyVisualTexture</returns>
        public override IPropertyVisualBase Clone()
        {
            // Copies ImgPath as a path string, not image data, along with the shared fields and
            // thickness.
            PropertyVisualTexture pt = new PropertyVisualTexture
            {
                ID = this.ID,
                IsLocked = this.IsLocked,
                Selected = this.Selected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                DrawingvisualTransformMatrix = this.DrawingvisualTransformMatrix,
                TopMost = this.TopMost,
                Clip = Clip,
                penThickness = penThickness,
                ImgPath = ImgPath
            };
            // Rebuilds the points into a list owned by the clone. The source list must be
            // non-null.
            pt.PointList = new List<Point>();
            foreach (Point p in PointList)
            {
                pt.PointList.Add(new Point(p.X, p.Y));
            }
            return pt;
        }

        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="ph">比较的对象</param>
        /// <returns>返回bool</returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Compares the runtime type only.
            if (ph.GetType() == typeof(PropertyVisualTexture))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建
        /// </summary>
        public override object CreateBaseElement()
        {
            // ImgPath, points, clip and thickness go to TextureElement's constructor unchanged.
            // Position, size, lock, TopMost and the transform are set through the initializer.
            TextureElement element = new TextureElement(this.penThickness, this.ImgPath, PointList, this.Clip)
            {
                Id = this.ID,
                IsLocked = this.IsLocked,
                Width = this.Width,
                Height = this.Height,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY, DrawingVisualTranForm = { Matrix = DrawingvisualTransformMatrix }
            };
            // Drawn once the properties and transform matrix are assigned.
            element.Draw();
            return element;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Passes over a PointList that is already null.
                PointList?.Clear();
                PointList = null;
            }
        }

        /// <summary>
        /// 方便释放
        /// </summary>
        public void Close()
        {
            // Calls Dispose(true) directly and skips GC.SuppressFinalize.
            Dispose(true);
        }
        #endregion 方法
    }

    /// <summary>
    /// 图像线属性类
    /// </summary>
    [Serializable]
    public class PropertyVisualImageLine : PropertyVisualBase
    {
        /// <summary>
        /// 点集合
        /// </summary>
        public List<Point> PointList;
        /// <summary>
        /// 纹理图片路径
        /// </summary>
        public string ImgPath;
        /// <summary>
        /// 笔的厚度
        /// </summary>
        public double penThickness;
        #region 方法
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回一个PropertyVisualImageLine</returns>
        public override IPropertyVisualBase Clone()
        {
            // Holds the same kinds of fields as the texture snapshot and copies them the same way,
            // with ImgPath copied as a string.
            PropertyVisualImageLine pt = new PropertyVisualImageLine
            {
                ID = this.ID,
                IsLocked = this.IsLocked,
                Selected = this.Selected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                TopMost = this.TopMost,
                Height = this.Height,
                DrawingvisualTransformMatrix = this.DrawingvisualTransformMatrix,
                penThickness = penThickness,
                ImgPath = ImgPath,
                Clip = Clip
            };
            // The clone gets its own point list. The source list must be non-null.
            pt.PointList = new List<Point>();
            foreach (Point p in PointList)
            {
                pt.PointList.Add(new Point(p.X, p.Y));
            }
            return pt;
        }

        /// <summary>
        /// 比较方法，比较Type类型，以原始类型为标准
        /// </summary>
        /// <param name="ph">比较的对象</param>
        /// <returns>返回bool</returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // An exact runtime type match. Values are not compared.
            if (ph.GetType() == typeof(PropertyVisualImageLine))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建ImageLineElement
        /// </summary>
        public override object CreateBaseElement()
        {
            // The same constructor arguments as the texture snapshot, passed to ImageLineElement
            // instead.
            ImageLineElement element = new ImageLineElement(this.penThickness, this.ImgPath, PointList, this.Clip)
            {
                Id = this.ID,
                IsLocked = this.IsLocked,
                Width = this.Width,
                Height = this.Height,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY, DrawingVisualTranForm = { Matrix = DrawingvisualTransformMatrix }
            };
            // Drawn after all properties are assigned.
            element.Draw();
            return element;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Passes over a list that is already null.
                PointList?.Clear();
                PointList = null;
            }
        }

        /// <summary>
        /// 方便释放的方法
        /// </summary>
        public void Close()
        {
            // Calls Dispose(true) directly, leaving the finalizer registered.
            Dispose(true);
        }
        #endregion 方法
    }

    /// <summary>
    /// 波浪的属性类
    /// </summary>
    [Serializable]
    public class PropertyVisualWare : PropertyVisualBase
    {
        /// <summary>
        /// 点集
        /// </summary>
        public List<Point> PointList;
        /// <summary>
        /// 笔的颜色
        /// </summary>
        public string penColor;

        /// <summary>
        /// 笔的粗细
        /// </summary>
        public double penThickness;
        #region 方法
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回一个PropertyVisualWare</returns>
        public override IPropertyVisualBase Clone()
        {
            // Copies shared fields, color and thickness. The trailing comma in the initializer is
            // allowed in C#.
            PropertyVisualWare pvw = new PropertyVisualWare
            {
                ID = this.ID,
                IsLocked = this.IsLocked,
                Selected = this.Selected,
                Angle = this.Angle,
                TopMost = this.TopMost,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                DrawingvisualTransformMatrix = this.DrawingvisualTransformMatrix,
                Clip = Clip,
                penColor = this.penColor,
                penThickness = this.penThickness,
            };
            // Gives the clone its own point list. It requires a non-null source PointList.
            pvw.PointList = new List<Point>();
            foreach (Point p in PointList)
            {
                pvw.PointList.Add(new Point(p.X, p.Y));
            }
            return pvw;
        }

        /// <summary>
        /// 比较方法
        /// </summary>
        /// <param name="ph">比较的对象</param>
        /// <returns>返回bool</returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Compares the runtime type only.
            if (ph.GetType() == typeof(PropertyVisualWare))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建
        /// </summary>
        public override object CreateBaseElement()
        {
            // The converted color, points, clip and thickness go to WareElement's constructor, and
            // the remaining properties go through the initializer.
            WareElement element = new WareElement(penThickness, MyMath.String2color(penColor), PointList, this.Clip)
            {
                Id = this.ID,
                IsLocked = this.IsLocked,
                Width = this.Width,
                Height = this.Height,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY, DrawingVisualTranForm = { Matrix = DrawingvisualTransformMatrix }
            };
            // Drawn after every property is assigned.
            element.Draw();
            return element;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Passes over a PointList that is already null.
                PointList?.Clear();
                PointList = null;
            }
        }

        /// <summary>
        /// 方便释放
        /// </summary>
        public void Close()
        {
            // Calls Dispose(true) directly, so finalization is not suppressed.
            Dispose(true);
        }
        #endregion 方法
    }

    /// <summary>
    /// 基本图元的属性类
    /// </summary>
    [Serializable]
    public class PrpertyVisualGraphical : PropertyVisualBase
    {
        /// <summary>
        /// 笔的颜色
        /// </summary>
        public string penColor;

        /// <summary>
        /// 绘制图形的内容
        /// </summary>
        public string drawGeomotry;
        #region 方法
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回一个PrpertyVisualGraphical</returns>
        public override IPropertyVisualBase Clone()
        {
            // There is no point list, so every field is copied by assignment. drawGeomotry and
            // Clip are shared references to immutable strings, and the Matrix struct is copied.
            return new PrpertyVisualGraphical
            {
                ID = this.ID,
                IsLocked = this.IsLocked,
                Selected = this.Selected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                TopMost = this.TopMost,
                Clip = Clip,
                drawGeomotry = drawGeomotry,
                DrawingvisualTransformMatrix = this.DrawingvisualTransformMatrix,
                penColor = this.penColor
            };
        }
        /// <summary>
        /// 比较方法
        /// </summary>
        /// <param name="ph">比较的对象</param>
        /// <returns>返回bool</returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Type-only comparison, like the other snapshot types.
            if (ph.GetType() == typeof(PrpertyVisualGraphical))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 创建方法
        /// </summary>
        public override object CreateBaseElement()
        {
            // Clip, the converted pen color and drawGeomotry go to GraphicalElement's constructor.
            // Width and Height are not assigned here, so they stay as the constructor leaves them.
            GraphicalElement element = new GraphicalElement(Clip, MyMath.String2color(penColor), drawGeomotry)
            {
                Id = this.ID,
                IsLocked = this.IsLocked,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY, DrawingVisualTranForm = { Matrix = DrawingvisualTransformMatrix }
            };
            // Drawn after Id, lock, position, TopMost and the transform are set.
            element.Draw();
            return element;
        }
        #endregion 方法
    }

}
