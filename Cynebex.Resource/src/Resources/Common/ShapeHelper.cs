/*
 * Holds two independent, lazily built icon lists, one with a ShapeIcon per ShapeType3D value and
 * one per ShapeType value; each is created on its first read and reused afterward.
 */
using Cynebex.Data.Model;
using System;
using System.Collections.ObjectModel;

namespace Cynebex.Resource.Resources.Common
{
    /// <summary>
    /// 形状帮助类
    /// </summary>
    public class ShapeHelper
    {
        private static ObservableCollection<ShapeIcon> _shapeCollection3D;
        private static ObservableCollection<ShapeIcon> _shapeCollection;

        /// <summary>
        /// 3D形状列表
        /// </summary>
        public static ObservableCollection<ShapeIcon> ShapeCollection3D
        {
            get
            {
                if (_shapeCollection3D == null)
                {
                    // The field is set before Gen3DIcons because that method adds through the
                    // ShapeCollection3D property; with the field still null the getter would call
                    // Gen3DIcons again and recurse without end.
                    _shapeCollection3D = new ObservableCollection<ShapeIcon>();
                    Gen3DIcons();
                }
                return _shapeCollection3D;
            }
        }

        private static void Gen3DIcons()
        {
            foreach (ShapeType3D shapeType in Enum.GetValues(typeof(ShapeType3D)))
            {
                ShapeCollection3D.Add(new ShapeIcon(shapeType));
            }
        }

        /// <summary>
        /// 平面形状列表
        /// </summary>
        public static ObservableCollection<ShapeIcon> ShapeCollection
        {
            get
            {
                if (_shapeCollection == null)
                {
                    // Same ordering rule as the 3D list: the field must be non-null before
                    // GenIcons adds through ShapeCollection.
                    _shapeCollection = new ObservableCollection<ShapeIcon>();
                    GenIcons();
                }
                return _shapeCollection;
            }
        }

        private static void GenIcons()
        {
            foreach (ShapeType shapeType in Enum.GetValues(typeof(ShapeType)))
            {
                ShapeCollection.Add(new ShapeIcon(shapeType));
            }
        }
    }
}
