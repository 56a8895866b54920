/*
 * Lazily fills one shared list with every ShadowType value, in ascending order of underlying value
 * as Enum.GetValues returns them, and returns that same list on every later read.
 */
using Cynebex.Data.Model;
using System;
using System.Collections.ObjectModel;

namespace Cynebex.Resource.Resources.Common
{
    /// <summary>
    /// 阴影帮助类
    /// </summary>
    public class ShadowHelper
    {
        private static ObservableCollection<ShadowType> _shadowCollection;

        /// <summary>
        /// 阴影列表
        /// </summary>
        public static ObservableCollection<ShadowType> ShadowCollection
        {
            get
            {
                if (_shadowCollection == null)
                {
                    // Set before GenShadow, which writes to the field directly.
                    _shadowCollection = new ObservableCollection<ShadowType>();
                    GenShadow();
                }
                return _shadowCollection;
            }
        }

        private static void GenShadow()
        {
            foreach (ShadowType shapeType in Enum.GetValues(typeof(ShadowType)))
            {
                _shadowCollection.Add(shapeType);
            }
        }
    }
}
