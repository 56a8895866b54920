/*
 * Supplies three shared, lazily built lists of ToolIcon items, one per member of SciExtensionType,
 * ExtensionType and StatisticExtensionType, and defines ToolIcon, which keeps only the text form
 * of the value it is given. Each list is created on its first read and the same instance is
 * returned afterward.
 */
using System;
using System.Collections.ObjectModel;
using Cynebex.Resource.Resources.WorkArounds;

namespace Cynebex.Resource.Resources.Common
{
    /// <summary>
    /// 工具帮助类
    /// </summary>
    public class ToolHelper
    {
        /// <summary>
        /// Backing fields stay null until the matching property is first read.
        /// </summary>
        private static ObservableCollection<ToolIcon> _sciExtensionCollection;
        private static ObservableCollection<ToolIcon> _extensionCollection;
        private static ObservableCollection<ToolIcon> _StatisticExtensionCollection;

        /// <summary>
        /// 科学工具列表
        /// </summary>
        public static ObservableCollection<ToolIcon> SciExtensionCollection
        {
            get
            {
                if (_sciExtensionCollection == null)
                {
                    // Set before GenSciExtensions, which adds through the property; a null field
                    // there would restart initialisation recursively.
                    _sciExtensionCollection = new ObservableCollection<ToolIcon>();
                    GenSciExtensions();
                }
                return _sciExtensionCollection;
            }
        }

        private static void GenSciExtensions()
        {
            foreach (SciExtensionType sciType in Enum.GetValues(typeof(SciExtensionType)))
            {
                SciExtensionCollection.Add(new ToolIcon(sciType));
            }
        }

        /// <summary>
        /// 工具列表
        /// </summary>
        public static ObservableCollection<ToolIcon> ExtensionCollection
        {
            get
            {
                if (_extensionCollection == null)
                {
                    // Same rule for GenExtensions, which also adds through its property.
                    _extensionCollection = new ObservableCollection<ToolIcon>();
                    GenExtensions();
                }
                return _extensionCollection;
            }
        }

        private static void GenExtensions()
        {
            foreach (ExtensionType sciType in Enum.GetValues(typeof(ExtensionType)))
            {
                ExtensionCollection.Add(new ToolIcon(sciType));
            }
        }

        /// <summary>
        /// 统计图形工具列表
        /// </summary>
        public static ObservableCollection<ToolIcon> StatisticExtensionCollection
        {
            get
            {
                if (_StatisticExtensionCollection == null)
                {
                    _StatisticExtensionCollection = new ObservableCollection<ToolIcon>();
                    // Filled inline through the field, so no property re-entry is involved.
                    foreach (StatisticExtensionType sciType in Enum.GetValues(typeof(StatisticExtensionType)))
                    {
                        _StatisticExtensionCollection.Add(new ToolIcon(sciType));
                    }
                }
                return _StatisticExtensionCollection;
            }
        }
    }

    /// <summary>
    /// 工具图标
    /// </summary>
    public class ToolIcon
    {
        /// <summary>
        /// Stores type.ToString(); for an enum member this is its name, or its number if no named
        /// member has that value; a null argument throws.
        /// </summary>
        public ToolIcon(object type)
        {
            Type = type.ToString();
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string Type { get; set; }
    }
}
