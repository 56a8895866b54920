/*
 * Keeps one lazily built list with a ShapeBorderIcon for each ShapeBorder value and offers a
 * shortcut to the None entry.
 */
using Cynebex.Data.Model;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cynebex.Resource.Resources.Common
{
    /// <summary>
    /// 形状帮助类
    /// </summary>
    public class ShapeBorderHelper
    {
        private static ObservableCollection<ShapeBorderIcon> _borderCollection;

        /// <summary>
        /// 边框列表
        /// </summary>
        public static ObservableCollection<ShapeBorderIcon> ShapeBorderCollection
        {
            get
            {
                if (_borderCollection == null)
                {
                    _borderCollection = new ObservableCollection<ShapeBorderIcon>();
                    GenBorderIcons();
                }
                return _borderCollection;
            }
        }

        /// <summary>
        /// Searches the shared list on each read, building it first if needed; it returns null only
        /// if the None entry has been removed from the public collection.
        /// </summary>
        public static ShapeBorderIcon Non
        {
            get { return ShapeBorderCollection.FirstOrDefault(p => p.Type == ShapeBorder.None); }
        }

        private static void GenBorderIcons()
        {
            // Values come back untyped from Enum.GetValues, hence the cast for the constructor.
            foreach (var shapeType in Enum.GetValues(typeof(ShapeBorder)))
            {
                _borderCollection.Add(new ShapeBorderIcon((ShapeBorder)shapeType));
            }
        }
    }
}
