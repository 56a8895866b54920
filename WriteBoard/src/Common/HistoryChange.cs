/*
 * Undo and redo of changes to existing board elements. A constructor snapshots the elements before
 * the change and NewState snapshots them after it, so NewState must follow the change and come
 * before any Redo, which reads pvbAfterList. Undo applies the before-snapshots and Redo the
 * after-snapshots, each finding live children by ID among those whose direct base type is
 * BaseElement. The change type picks what is restored: position for Move; size, angle, transform,
 * clip and position for Size and Change; z-order for Zindex.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.PaintControls.PenVisual;

namespace WriteBoard.Common
{
    /// <summary>
    /// Restore an element `s render size ,margin
    /// </summary>
    public class HistoryChange : HistoryBase
    {
        /// <summary>
        /// Snapshots taken by the constructors, one per element, and applied by Undo.
        /// </summary>
        public List<PropertyVisualBase> pvbBeforeList;
        /// <summary>
        /// Snapshots taken by NewState and applied by Redo; the parameterised constructors leave
        /// this null until NewState runs.
        /// </summary>
        public List<PropertyVisualBase> pvbAfterList;
        /// <summary>
        /// Readonly and set only by the parameterised constructors, so the parameterless
        /// constructor leaves it as None, and its Undo and Redo do nothing.
        /// </summary>
        readonly ChangeType ElementChangeType;

        //无论继承与否，子类都是可以调用父类的Dispose方法的。
        protected override void Dispose(bool disposing)
        {
            // Either list may be null here, so each is checked; any exception while releasing
            // snapshots is printed to the debug output and swallowed.
            if (disposing)
            {
                try
                {
                    if (pvbBeforeList != null)
                    {
                        foreach (PropertyVisualBase pvb in pvbBeforeList)
                            pvb.Dispose();

                        pvbBeforeList.Clear();
                        pvbBeforeList = null;
                    }

                    if (pvbAfterList != null)
                    {
                        foreach (PropertyVisualBase pvb in pvbAfterList)
                            pvb.Dispose();

                        pvbAfterList.Clear();
                        pvbAfterList = null;
                    }
                }
                catch(Exception e)
                {
                    Debug.Print(e.Message);
                }
            }
            else
            {
                // 删除未托管的资源。
            }
        }

        public void Close()
        {
            Dispose(true);
        }

        /// <summary>
        /// Both lists start empty, unlike the other constructors, which leave pvbAfterList null.
        /// </summary>
        public HistoryChange()
        {
            pvbBeforeList = new List<PropertyVisualBase>();
            pvbAfterList = new List<PropertyVisualBase>();
        }

        //构造函数
        public HistoryChange(BaseElement baseElement, ChangeType changeType)
        {
            // The snapshot is taken now, so this must run before the element is changed.
            pvbBeforeList = new List<PropertyVisualBase> { baseElement.GetProperty() };
            ElementChangeType = changeType;
        }

        //构造函数
        public HistoryChange(List<BaseElement> bel, ChangeType changeType)
        {
            pvbBeforeList = new List<PropertyVisualBase>();
            // Snapshots follow the order of bel; an empty list gives a record whose Undo changes
            // nothing.
            ElementChangeType = changeType;

            foreach (BaseElement be in bel)
                pvbBeforeList.Add(be.GetProperty());
        }

        public void NewState(BaseElement baseElement)
        {
            // Replaces any earlier after-state; call it once the change is complete.
            pvbAfterList = new List<PropertyVisualBase> { baseElement.GetProperty() };
        }

        public void NewState(List<BaseElement> bel)
        {
            pvbAfterList = new List<PropertyVisualBase>();

            foreach (BaseElement be in bel)
            {
                pvbAfterList.Add(be.GetProperty());
            }
        }

        public override void Redo(Panel b)
        {
            // ElementChangeType is fixed at construction, so every Redo and Undo of this record
            // takes the same case.
            switch (ElementChangeType)
            {
                case ChangeType.None:
                    break;
                case ChangeType.Move:
                    // A move restores only position: the left and top margin plus MoveX and MoveY.
                    // Size and rendering are left alone.
                    foreach (PropertyVisualBase pvb in pvbAfterList)
                    {
                        foreach (Object item in b.Children)
                        {
                            if (item.GetType().BaseType == typeof(BaseElement))
                            {
                                BaseElement ce = (BaseElement)item;
                                if (ce.Id == pvb.ID)
                                {
                                    ce.Margin = new System.Windows.Thickness(pvb.MoveX, pvb.MoveY, 0, 0);
                                    ce.MoveX = pvb.MoveX;
                                    ce.MoveY = pvb.MoveY;
                                    // Stops at the first child with the ID, so at most one element
                                    // is moved per snapshot.
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case ChangeType.Size:
                case ChangeType.Change:
                    // Unlike the other cases, this loop does not stop at the first match, so every
                    // child with the snapshot's ID is updated.
                    foreach (PropertyVisualBase pvb in pvbAfterList)
                    {
                        for (int index = 0; index < b.Children.Count; index++)
                        {
                            if (b.Children[index].GetType().BaseType == typeof(BaseElement))
                            {
                                BaseElement item = (BaseElement)b.Children[index];

                                if (item.Id == pvb.ID)
                                {
                                    // An after-state of type PropertyVisualNone makes Redo remove
                                    // the element instead of restoring its properties; Undo can
                                    // then rebuild it from the before-state.
                                    if (pvb.GetType() != typeof(PropertyVisualNone))
                                    {
                                        item.Angle = pvb.Angle;
                                        item.Width = pvb.Width;
                                        item.Height = pvb.Height;
                                        // The whole transform matrix is replaced from the snapshot
                                        // rather than combined with the current one.
                                        item.DrawingVisualTranForm.Matrix = pvb.DrawingvisualTransformMatrix;
                                        // The stored clip string is parsed into a StreamGeometry
                                        // and unioned with an empty RectangleGeometry, yielding
                                        // the PathGeometry that Geometry.Combine returns.
                                        item.PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(pvb.Clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
                                        // Draw runs after size, angle, transform and clip are set,
                                        // so the element renders with the restored values;
                                        // position is set afterwards.
                                        item.Draw();
                                        item.MoveX = pvb.MoveX;
                                        item.MoveY = pvb.MoveY;
                                        item.Margin = new System.Windows.Thickness(pvb.MoveX, pvb.MoveY, 0, 0);
                                    }
                                    else
                                        b.Children.Remove(item);
                                }
                            }
                        }
                    }
                    break;
                // The z-order case restores only ZIndex and TopMost, stopping at the first child
                // with the ID.
                case ChangeType.Zindex:
                    foreach (PropertyVisualBase pvb in pvbAfterList)
                    {
                        foreach (Object obj in b.Children)
                        {
                            if (obj.GetType().BaseType == typeof(BaseElement))
                            {
                                BaseElement item = (BaseElement)obj;

                                if (item.Id == pvb.ID)
                                {
                                    // Both the element's Zindex property and the panel's attached
                                    // ZIndex are set; TopMost overrides the attached value with
                                    // int.MaxValue - 2.
                                    item.Zindex = pvb.ZIndex;
                                    item.TopMost = pvb.TopMost;
                                    if (item.TopMost)
                                        item.SetValue(Panel.ZIndexProperty, int.MaxValue - 2);
                                    else
                                        item.SetValue(Panel.ZIndexProperty, pvb.ZIndex);

                                    break;
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirrors Redo using the before-snapshots, except that Size and Change never remove an
        /// element; instead they recreate one that is missing.
        /// </summary>
        public override void Undo(Panel b)
        {
            switch (ElementChangeType)
            {
                case ChangeType.None:
                    break;
                case ChangeType.Move:
                    foreach (PropertyVisualBase pvb in pvbBeforeList)
                    {
                        foreach (Object item in b.Children)
                        {
                            if (item.GetType().BaseType == typeof(BaseElement))
                            {
                                BaseElement ce = (BaseElement)item;
                                if (ce.Id == pvb.ID)
                                {
                                    ce.Margin = new System.Windows.Thickness(pvb.MoveX, pvb.MoveY, 0, 0);
                                    ce.MoveX = pvb.MoveX;
                                    ce.MoveY = pvb.MoveY;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case ChangeType.Size:
                case ChangeType.Change:
                    foreach (PropertyVisualBase pvb in pvbBeforeList)
                    {
                        // Records whether any child had the snapshot's ID; if none did, the
                        // element is rebuilt from the snapshot below.
                        bool isfinded = false;
                        for (int index = 0; index < b.Children.Count; index++)
                        {
                            if (b.Children[index].GetType().BaseType == typeof(BaseElement))
                            {
                                BaseElement item = (BaseElement)b.Children[index];

                                if (item.Id == pvb.ID)
                                {
                                    item.Angle = pvb.Angle;
                                    item.Width = pvb.Width;
                                    item.Height = pvb.Height;
                                    item.DrawingVisualTranForm.Matrix = pvb.DrawingvisualTransformMatrix;
                                    item.PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(pvb.Clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
                                    item.Draw();
                                    item.MoveX = pvb.MoveX;
                                    item.MoveY = pvb.MoveY;
                                    item.Margin = new System.Windows.Thickness(pvb.MoveX, pvb.MoveY, 0, 0);
                                    isfinded = true;
                                    // Unlike Redo, this case stops at the first child with the ID.
                                    break;
                                }
                            }
                        }

                        if (!isfinded)
                        {
                            //as the element is been removed 
                            BaseElement element = (BaseElement)pvb.CreateBaseElement();

                            // The element is added before its margin is set, and its position
                            // comes from the MoveX and MoveY that its snapshot restored.
                            b.Children.Add(element);

                            // Left and top come from MoveX and MoveY, and right and bottom fill
                            // the rest of the panel. E.g. a 1000 x 800 panel with a 200 x 100
                            // element at (50, 30) gives Thickness(50, 30, 750, 670).
                            element.Margin = new System.Windows.Thickness(element.MoveX, element.MoveY, b.ActualWidth - element.Width - element.MoveX, b.ActualHeight - element.Height - element.MoveY);

                            // Only the stored ZIndex is applied here; a TopMost element rebuilt
                            // this way does not get int.MaxValue - 2.
                            element.SetValue(Panel.ZIndexProperty, pvb.ZIndex);
                        }
                    }
                    break;
                case ChangeType.Zindex:
                    foreach (PropertyVisualBase pvb in pvbBeforeList)
                    {
                        foreach (Object obj in b.Children)
                        {
                            if (obj.GetType().BaseType == typeof(BaseElement))
                            {
                                BaseElement item = (BaseElement)obj;

                                if (item.Id == pvb.ID)
                                {
                                    item.Zindex = pvb.ZIndex;
                                    item.TopMost = pvb.TopMost;
                                    if (item.TopMost)
                                        item.SetValue(Panel.ZIndexProperty, int.MaxValue - 2);
                                    else
                                        item.SetValue(Panel.ZIndexProperty, pvb.ZIndex);

                                    break;
                                }
                            }
                        }
                    }
                    break;
            }
        }

        public override HistoryBase Clone()
        {
            // The list constructor is used because ElementChangeType is readonly and can only be
            // set by a constructor; the empty list gives a fresh pvbBeforeList to fill.
            HistoryChange hc = new HistoryChange(new List<BaseElement>(), ElementChangeType)
                                   {
                                       CommandID = CommandID,
                                       _type = _type
                                   };
            // The before-state, the after-state (when captured) and the change type are copied.
            foreach (PropertyVisualBase pvb in pvbBeforeList)
                hc.pvbBeforeList.Add((PropertyVisualBase)pvb.Clone());

            // pvbAfterList is cloned only when set, so a clone of a record that never had NewState
            // also has a null after-state.
            if (pvbAfterList != null)
            {
                hc.pvbAfterList = new List<PropertyVisualBase>();
                foreach (PropertyVisualBase pvb in pvbAfterList)
                    hc.pvbAfterList.Add((PropertyVisualBase)pvb.Clone());
            }

            return hc;
        }

        /// <summary>
        /// Chooses which properties Undo and Redo restore; None restores nothing.
        /// </summary>
        public enum ChangeType
        {
            /// <summary>
            /// 基类
            /// </summary>
            None,
            /// <summary>
            /// 移动
            /// </summary>
            Move,
            /// <summary>
            /// 伸缩
            /// </summary>
            Size,
            /// <summary>
            /// 创建层级
            /// </summary>
            Zindex,
            /// <summary>
            /// 改变
            /// </summary>
            Change
        }
    }

}
