/*
 * Stands in for a record with no real visual. Clone keeps only the ID, Compare matches on ID
 * alone, and CreateBaseElement returns a NoneElement carrying just that ID.
 */
using System;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 一个特殊的属性捕获没有任何元素
    /// 用于当属性为空的时候，用于捕获创建element的空值异常
    /// </summary>
    [Serializable]
    public class PropertyVisualNone : PropertyVisualBase
    {
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override IPropertyVisualBase Clone()
        {
            PropertyVisualNone visual = new PropertyVisualNone
            {
                ID = ID
            };
            return visual;
        }

        /// <summary>
        /// PropertyVisualNone
        /// </summary>
        /// <returns></returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Unlike the other records, this compares IDs rather than types, so a record of any
            // type with the same ID returns true.
            return ph.ID == ID;
        }

        /// <summary>
        /// PropertyVisualNone
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // No transform is applied and Draw is not called for this element.
            NoneElement noneElement = new NoneElement
            { Id = ID };
            return noneElement;
        }
    }
}
