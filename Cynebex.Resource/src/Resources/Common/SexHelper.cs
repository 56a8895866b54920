/*
 * Builds, on first access, one shared list holding a Sex wrapper for each SexEnum value, for
 * binding.
 */
using Cynebex.Data.Model;
using System;
using System.Collections.ObjectModel;

namespace Cynebex.Resource.Resources.Common
{
    /// <summary>
    /// 性别辅助类
    /// </summary>
    public class SexHelper
    {
        private static ObservableCollection<Sex> _sexExtensionCollection;

        /// <summary>
        /// 性别
        /// </summary>
        public static ObservableCollection<Sex> SexExtensionCollection
        {
            get
            {
                if (_sexExtensionCollection == null)
                {
                    // Assigning the field before GenSex matters: GenSex adds through the property,
                    // which would otherwise see null and call GenSex again without end.
                    _sexExtensionCollection = new ObservableCollection<Sex>();
                    GenSex();
                }
                return _sexExtensionCollection;
            }
        }

        private static void GenSex()
        {
            foreach (SexEnum sciType in Enum.GetValues(typeof(SexEnum)))
            {
                SexExtensionCollection.Add(new Sex(sciType));
            }
        }
    }
}
