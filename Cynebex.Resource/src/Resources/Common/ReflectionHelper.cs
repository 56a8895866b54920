/*
 * Exposes a shared, lazily filled list of every ReflectionType value for binding.
 */
using Cynebex.Data.Model;
using System;
using System.Collections.ObjectModel;

namespace Cynebex.Resource.Resources.Common
{
    /// <summary>
    /// 倒影帮助类
    /// </summary>
    public class ReflectionHelper
    {
        private static ObservableCollection<ReflectionType> _reflectionCollection;

        /// <summary>
        /// 倒影列表
        /// </summary>
        public static ObservableCollection<ReflectionType> ReflectionCollection
        {
            get
            {
                if (_reflectionCollection == null)
                {
                    // The field must be assigned before GenReflection runs, because GenReflection
                    // adds straight to the field and would hit a null reference otherwise.
                    _reflectionCollection = new ObservableCollection<ReflectionType>();
                    GenReflection();
                }
                return _reflectionCollection;
            }
        }

        private static void GenReflection()
        {
            // Enum.GetValues yields members sorted by underlying value, which sets the list order.
            foreach (ReflectionType shapeType in Enum.GetValues(typeof(ReflectionType)))
            {
                _reflectionCollection.Add(shapeType);
            }
        }
    }
}
