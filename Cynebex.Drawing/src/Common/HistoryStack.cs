/*
 * Records undoable edits to a drawing panel as HistoryBase objects, each able to Undo, Redo and
 * Clone itself against the Panel passed in. HistoryChange holds PropertyVisualBase snapshots of
 * one or more elements: a constructor captures the state before a change, NewState captures the
 * state after it, and Undo or Redo find the panel's children by Id and write the matching snapshot
 * back in a way chosen by ChangeType. HistoryRoam moves the panel on its parent Canvas.
 * HistoryLock sets one element's lock flag, and HistoryBackground stores the previous and new
 * background strings. HistoryBase supplies the dispose pattern that HistoryChange uses to release
 * its snapshot lists.
 */
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Ink;
using System.Windows;

namespace Cynebex.Drawing.Common
{
   /// <summary>
    /// 此类用于记录改变历史 
    /// </summary>
    [Serializable]
    public class HistoryChange : HistoryBase
    {
        /// <summary>
        /// 改变前属性集
        /// </summary>
        public List<PropertyVisualBase> pvbBeforeList;

        /// <summary>
        /// 改变后属性集
        /// </summary>
        public List<PropertyVisualBase> pvbAfterList;

        /// <summary>
        /// 画板的改变类型
        /// </summary>
        private readonly ChangeType ElementChangeType;

        /// <summary>
        /// 释放属性集
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Snapshots are released only on explicit disposal. The finalizer passes false and
            // leaves both lists untouched.
            if (disposing)
            {
                // Any exception thrown while releasing is caught and discarded, so Close and
                // Dispose return normally even if one snapshot throws partway through.
                try
                {
                    // Each list is null-checked. The element and list constructors leave
                    // pvbAfterList null until NewState runs, and a second disposal finds both
                    // lists already set to null.
                    if (pvbBeforeList != null)
                    {
                        // Every snapshot is disposed before the list is cleared, which also
                        // empties the point lists those snapshots own.
                        foreach (PropertyVisualBase p in pvbBeforeList)
                            p.Dispose();
                        pvbBeforeList.Clear();
                        pvbBeforeList = null;
                    }
                    if (pvbAfterList != null)
                    {
                        foreach (PropertyVisualBase p in pvbAfterList)
                            p.Dispose();
                        pvbAfterList.Clear();
                        pvbAfterList = null;
                    }
                }
                catch (Exception) { }
            }

        }
        /// <summary>
        /// 公共的释放接口
        /// </summary>
        public void Close()
        {
            // Calls Dispose(true) directly, so unlike Dispose() it does not suppress finalization.
            // The later finalizer call passes false, which does nothing here.
            Dispose(true);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public HistoryChange()
        {
            // Both lists start empty. The private clone constructor chains to this one so that
            // Clone can append copies to them.
            pvbBeforeList = new List<PropertyVisualBase>();
            pvbAfterList = new List<PropertyVisualBase>();
        }

        /// <summary>
        /// 克隆用构造函数
        /// </summary>
        /// <param name="changeType">改变类型</param>
        private HistoryChange(ChangeType changeType) : this()
        {
            // ElementChangeType is readonly, so a HistoryChange keeps one change type for its
            // whole life.
            ElementChangeType = changeType;
        }

        /// <summary>
        /// 构造函数1，
        /// </summary>
        /// <param name="baseElement">画笔对象</param>
        /// <param name="changeType">改变类型</param>
        public HistoryChange(BaseElement baseElement, ChangeType changeType)
        {
            // Takes the element's current properties as the only "before" snapshot, so call this
            // before the change is made and NewState after it. pvbAfterList stays null until then.
            pvbBeforeList = new List<PropertyVisualBase> { baseElement.GetProperty() };
            ElementChangeType = changeType;
        }

        /// <summary>
        /// 构造函数2
        /// </summary>
        /// <param name="bel">画笔集合</param>
        /// <param name="changeType">改变类型</param>
        public HistoryChange(List<BaseElement> bel, ChangeType changeType)
        {
            // Makes one snapshot per element, in the order of bel. An empty bel gives an empty
            // before list, and Undo then does nothing.
            pvbBeforeList = new List<PropertyVisualBase>();
            ElementChangeType = changeType;
            foreach (var item in bel) pvbBeforeList.Add(item.GetProperty());
        }

        /// <summary>
        /// 创建新的状态BaseElement
        /// </summary>
        /// <param name="baseElement"></param>
        public void NewState(BaseElement baseElement)
        {
            // Replaces any earlier after list with a single fresh snapshot of the element as it is
            // now.
            pvbAfterList = new List<PropertyVisualBase> { baseElement.GetProperty() };

        }

        /// <summary>
        /// 创建新的状态BaseElement集合
        /// </summary>
        /// <param name="bel">画笔集合</param>
        public void NewState(List<BaseElement> bel)
        {
            // Builds a new after list in the order of bel, replacing any list set before.
            pvbAfterList = new List<PropertyVisualBase>();
            foreach (var item in bel) pvbAfterList.Add(item.GetProperty());
        }


        /// <summary>
        /// 重做
        /// </summary>
        /// <param name="ctl">用户控件</param>
        public override void Redo(Panel ctl)
        {
            // Redo writes the "after" snapshots onto the panel. Size and Change share one branch,
            // and None or any other value does nothing.
            switch (ElementChangeType)
            {
                case ChangeType.Move:
                    foreach (PropertyVisualBase item in pvbAfterList)
                    {
                        foreach (var child in ctl.Children)
                        {
                            // A child matches only when its immediate base class is BaseElement
                            // and its Id equals the snapshot's ID. A class deriving from
                            // BaseElement through an intermediate class never matches.
                            if (child.GetType().BaseType == typeof(BaseElement) &&
                                ((BaseElement)child).Id == item.ID)
                            {
                                BaseElement element = (BaseElement)child;
                                // The left and top margins carry the position, and MoveX/MoveY are
                                // kept equal to them. Example: a snapshot with MoveX 40 and MoveY
                                // 25 gives Margin (40, 25, 0, 0).
                                element.Margin = new Thickness(item.MoveX, item.MoveY, 0, 0);
                                element.MoveX = item.MoveX;
                                element.MoveY = item.MoveY;
                                // Stops at the first child with this Id, so each snapshot moves at
                                // most one element.
                                break;
                            }
                        }
                    }
                    break;
                case ChangeType.Size:
                case ChangeType.Change:
                    {
                        foreach (PropertyVisualBase item in pvbAfterList)
                        {
                            // This loop has no break, so every child with a matching ID is
                            // handled.
                            for (int i = 0; i < ctl.Children.Count; i++)
                            {
                                if (ctl.Children[i].GetType().BaseType == typeof(BaseElement) && ((BaseElement)ctl.Children[i]).Id == item.ID)
                                {
                                    // A PropertyVisualNone after-snapshot marks an element that is
                                    // absent after the change. Redo removes it, and Undo rebuilds
                                    // it from the before snapshot.
                                    if (item.GetType() != typeof(PropertyVisualNone))
                                    {
                                        BaseElement element = (BaseElement)ctl.Children[i];
                                        element.Angle = item.Angle;
                                        element.Width = item.Width; element.Height = item.Height;
                                        // Size, angle and transform are restored before the clip
                                        // and Draw, so the redraw uses the restored values.
                                        element.DrawingVisualTranForm.Matrix = item.DrawingvisualTransformMatrix;

                                        // Clip holds geometry path text. It is parsed into a
                                        // StreamGeometry and united with an empty
                                        // RectangleGeometry, which leaves the shape as it was but
                                        // returns it as the PathGeometry that PathGeometryClip
                                        // takes.
                                        StreamGeometry streamGeometryConverter = (StreamGeometry)StaticClass.geometryConverter.ConvertFromString(item.Clip);
                                        element.PathGeometryClip = Geometry.Combine(streamGeometryConverter, new RectangleGeometry(), GeometryCombineMode.Union, null);
                                        // Position is set after Draw, in the same
                                        // Margin/MoveX/MoveY form as the Move branch.
                                        element.Draw();
                                        (element).MoveX = item.MoveX;
                                        (element).MoveY = item.MoveY;
                                        (element).Margin = new Thickness(item.MoveX, item.MoveY, 0, 0);
                                    }
                                    else
                                    {
                                        ctl.Children.Remove(ctl.Children[i]);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case ChangeType.Zindex:
                    foreach (PropertyVisualBase item in pvbAfterList)
                    {
                        foreach (var child in ctl.Children)
                        {
                            if (child.GetType().BaseType == typeof(BaseElement) && ((BaseElement)child).Id == item.ID)
                            {
                                ((BaseElement)child).Zindex = item.ZIndex;

                                ((BaseElement)child).TopMost = item.TopMost;

                                // A TopMost element gets the fixed Panel.ZIndex 2147483645
                                // (Int32.MaxValue minus 2), which draws it above children with
                                // ordinary ZIndex values. Otherwise the stored ZIndex is applied.
                                if (((BaseElement)child).TopMost)
                                {
                                    ((BaseElement)child).SetValue(Panel.ZIndexProperty, 2147483645);
                                }
                                else
                                {
                                    ((BaseElement)child).SetValue(Panel.ZIndexProperty, item.ZIndex);
                                }

                                break;
                            }
                        }
                    }
                    break;
                case ChangeType.None:
                default:
                    break;
            }
        }

        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="ctl">设计器用户控件</param>
        public override void Undo(Panel ctl)
        {
            // Undo mirrors Redo but reads the "before" snapshots instead of the "after" ones.
            switch (ElementChangeType)
            {
                case ChangeType.Move:
                    foreach (PropertyVisualBase item in pvbBeforeList)
                    {
                        foreach (var child in ctl.Children)
                        {
                            if (child.GetType().BaseType == typeof(BaseElement) &&
                                ((BaseElement)child).Id == item.ID)
                            {
                                BaseElement element = (BaseElement)child;
                                element.Margin = new Thickness(item.MoveX, item.MoveY, 0, 0);
                                element.MoveX = item.MoveX;
                                element.MoveY = item.MoveY;
                                break;
                            }
                        }
                    }
                    break;
                case ChangeType.Size:
                case ChangeType.Change:
                    // For Size and Change, each before snapshot either updates the matching child
                    // or, if the panel has none, recreates it.
                    foreach (PropertyVisualBase item in pvbBeforeList)
                    {
                        // Records whether a child with this ID was found on the panel.
                        bool isBe = false;
                        for (int i = 0; i < ctl.Children.Count; i++)
                        {
                            if (ctl.Children[i].GetType().BaseType == typeof(BaseElement) && ((BaseElement)ctl.Children[i]).Id == item.ID)
                            {
                                BaseElement element = (BaseElement)ctl.Children[i];
                                element.Angle = item.Angle;
                                element.Width = item.Width; element.Height = item.Height;
                                element.DrawingVisualTranForm.Matrix = item.DrawingvisualTransformMatrix;

                                StreamGeometry streamGeometryConverter = (StreamGeometry)StaticClass.geometryConverter.ConvertFromString(item.Clip);
                                element.PathGeometryClip = Geometry.Combine(streamGeometryConverter, new RectangleGeometry(), GeometryCombineMode.Union, null);
                                element.Draw();
                                (element).MoveX = item.MoveX;
                                (element).MoveY = item.MoveY;
                                (element).Margin = new Thickness(item.MoveX, item.MoveY, 0, 0);
                                isBe = true;
                                break;
                            }
                        }
                        // No match means the element was removed by the change. It is rebuilt
                        // through CreateBaseElement, which also draws it, and then added to the
                        // panel.
                        if (!isBe)
                        {
                            BaseElement element = (BaseElement)item.CreateBaseElement();
                            ctl.Children.Add(element);
                            // The margin fixes the element's place from all four sides. Example:
                            // panel ActualWidth 800, element Width 100 and MoveX 50 give a right
                            // margin of 800 − 100 − 50 = 650, so 50 + 100 + 650 = 800.
                            element.Margin = new Thickness(element.MoveX, element.MoveY, ctl.ActualWidth - element.Width - element.MoveX, ctl.ActualHeight - element.Height - element.MoveY);
                            // The recreated element takes the snapshot's plain ZIndex value.
                            element.SetValue(Panel.ZIndexProperty, item.ZIndex);
                        }

                    }
                    break;
                case ChangeType.Zindex:
                    // Restores Zindex, TopMost and Panel.ZIndex from the before snapshots, in the
                    // same way as the Redo branch.
                    foreach (PropertyVisualBase item in pvbBeforeList)
                    {
                        foreach (var child in ctl.Children)
                        {
                            if (child.GetType().BaseType == typeof(BaseElement) && ((BaseElement)child).Id == item.ID)
                            {
                                ((BaseElement)child).Zindex = item.ZIndex;
                                ((BaseElement)child).TopMost = item.TopMost;
                                if (((BaseElement)child).TopMost)
                                {
                                    ((BaseElement)child).SetValue(Panel.ZIndexProperty, 2147483645);
                                }
                                else
                                {
                                    ((BaseElement)child).SetValue(Panel.ZIndexProperty, item.ZIndex);
                                }
                                break;
                            }
                        }
                    }
                    break;
                case ChangeType.None:
                default:
                    break;
            }

        }

        /// <summary>
        /// 克隆接口
        /// </summary>
        /// <returns>返回一个HistoryBase</returns>
        public override HistoryBase Clone()
        {
            // The clone copies the "before" and "after" snapshots, the command ID, the type and
            // the change type, so the clone's Undo and Redo act like the original's.
            HistoryChange tmpHisChange = new HistoryChange(ElementChangeType) { CommandID = CommandID, _type = this._type }; foreach (PropertyVisualBase pvb in pvbBeforeList)
            {
                // Each snapshot is cloned rather than shared, so closing one HistoryChange, which
                // disposes its snapshots, does not empty the other's lists.
                tmpHisChange.pvbBeforeList.Add((PropertyVisualBase)pvb.Clone());
            }
            // pvbAfterList is null when NewState was never called. The clone then keeps the empty
            // after list from its constructor.
            if (pvbAfterList != null)
            {
                foreach (PropertyVisualBase pvb in pvbAfterList)
                    tmpHisChange.pvbAfterList.Add((PropertyVisualBase)pvb.Clone());
            }
            return tmpHisChange;
        }

        /// <summary>
        /// 改变类型
        /// </summary>
        public enum ChangeType
        {
            /// <summary>
            /// Undo and Redo do nothing for this value.
            /// </summary>
            None,
            /// <summary>
            /// Only position is restored: Margin, MoveX and MoveY.
            /// </summary>
            Move,
            /// <summary>
            /// Handled by the same branch as Change. It restores angle, size, transform, clip and
            /// position, and adds or removes elements.
            /// </summary>
            Size,
            /// <summary>
            /// Only Zindex, TopMost and the Panel.ZIndex attached value are restored.
            /// </summary>
            Zindex,
            Change
        }
    }
    /// <summary>
    /// 画布漫游历史记录类
    /// </summary>
    [Serializable]
    public class HistoryRoam : HistoryBase
    {
        /// <summary>
        /// The constructor takes the panel's position before the pan. NowX and NowY are assigned
        /// afterwards by the caller.
        /// </summary>
        public HistoryRoam(double x, double y)
        {
            this.LastX = x; this.LastY = y;
        }
        public double LastX;
        public double LastY;
        public double NowX;
        public double NowY;
        public override HistoryBase Clone()
        {
            // The previous position goes through the constructor and the current one through the
            // initializer, and CommandID is copied as well.
            return new HistoryRoam(LastX, LastY) { CommandID = this.CommandID, NowX = this.NowX, NowY = this.NowY };
        }

        /// <summary>
        /// Moves the panel itself, not its children, by setting the Canvas.Left and Canvas.Top
        /// attached values. These affect layout only while the panel's parent is a Canvas.
        /// </summary>
        public override void Redo(Panel b)
        {
            Canvas.SetLeft(b, this.NowX);
            Canvas.SetTop(b, this.NowY);
        }

        /// <summary>
        /// Puts the panel back at the position recorded at construction.
        /// </summary>
        public override void Undo(Panel b)
        {
            Canvas.SetLeft(b, this.LastX);
            Canvas.SetTop(b, this.LastY);
        }
    }
    /// <summary>
    /// 历史记录之锁定状态
    /// </summary>
    [Serializable]
    public class HistoryLock : HistoryBase
    {
        /// <summary>
        /// Holds the lock state after the change. Undo applies its negation, so the record treats
        /// the state before the change as the opposite.
        /// </summary>
        public bool IsLocked = false;

        /// <summary>
        /// Id of the element whose lock changed, compared with BaseElement.Id.
        /// </summary>
        public long ID = 0;

        public override HistoryBase Clone()
        {
            // Copies IsLocked and ID into a new record.
            HistoryLock history = new HistoryLock();
            history.IsLocked = IsLocked;
            history.ID = ID;
            return history;
        }

        public override void Redo(Panel b)
        {
            foreach (var item in b.Children)
            {
                // Matches only children whose immediate base class is BaseElement and which are
                // not NoneElement.
                if (item is BaseElement && item.GetType().BaseType == typeof(BaseElement) &&
                        item.GetType() != typeof(NoneElement))
                {
                    BaseElement baseElement = (BaseElement)item;
                    if (baseElement.Id == ID)
                    {
                        baseElement.IsLocked = IsLocked;
                        // Returns at the first match, so at most one element is changed.
                        return;
                    }
                }
            }
        }

        public override void Undo(Panel b)
        {
            foreach (var item in b.Children)
            {
                if (item is BaseElement && item.GetType().BaseType == typeof(BaseElement) &&
                        item.GetType() != typeof(NoneElement))
                {
                    BaseElement baseElement = (BaseElement)item;
                    if (baseElement.Id == ID)
                    {
                        // Setting the opposite of IsLocked means Redo followed by Undo leaves the
                        // element as it was before the recorded change.
                        baseElement.IsLocked = !IsLocked;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 更换背景的记录。
    /// </summary>
    [Serializable]
    public class HistoryBackground : HistoryBase
    {
        /// <summary>
        /// Background before the change.
        /// </summary>
        public string LastBackground;
        /// <summary>
        /// Background after the change.
        /// </summary>
        public string NowBackground;
        public HistoryBackground(string backLast, string backNow)
        {
            this.LastBackground = backLast; this.NowBackground = backNow;
        }
        public override HistoryBase Clone()
        {
            // Copies both background strings and CommandID into a new record.
            return new HistoryBackground(LastBackground, NowBackground) { CommandID = this.CommandID };
        }

        public override void Redo(Panel b)
        {

        }

        public override void Undo(Panel b)
        {

        }
    }

    /// <summary>
    /// 这个类用于记录使用画笔操作信息。
    /// </summary>
    [Serializable]
    public abstract class HistoryBase : IDisposable
    {

        /// <summary>
        /// 类型
        /// </summary>
        public UIEType _type;
        /// <summary>
        /// 画布上的元素的选择框的位移量
        /// </summary>
        public Matrix DrawingvisualTransformMatrix;
        [Obsolete("2022-8-2")]
        public int Index;

        /// <summary>
        /// 指令编号
        /// </summary>
        public long CommandID;

        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="b">用户控件.一般是画布</param>
        public abstract void Undo(Panel b);
        /// <summary>
        /// 重做
        /// </summary>
        /// <param name="b">用户控件.一般是画布</param>
        public abstract void Redo(Panel b);
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>返回一个HistoryBase</returns>
        public abstract HistoryBase Clone();
        #region 析构函数
        /// <summary>
        /// 析构函数
        /// </summary>
        ~HistoryBase()
        {
            // Passes false, so an override releases nothing that it guards with disposing.
            Dispose(false);
        }
        /// <summary>
        /// 释放对象
        /// </summary>
        public void Dispose()
        {
            // Releases the resources, then tells the GC not to run the finalizer, so
            // Dispose(false) does not run later.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 重写，资源释放。
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

        }
        #endregion 析构函数
    }
}
