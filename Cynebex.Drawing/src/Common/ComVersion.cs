using System;
using Microsoft.Win32;
using Cynebex.Drawing.Properties;
using Cynebex.Drawing.Common.Utility;
namespace Cynebex.Drawing.Common
{
    /// <summary>
    /// 手写公式控件版本信息
    /// </summary>
    public class ComVersion
    {
        /// <summary>
        /// 手写公式控件名称
        /// </summary>
        public string Name;
        /// <summary>
        /// 路径地址
        /// </summary>
        public string Path;
        /// <summary>
        /// 控件版本号
        /// </summary>
        public string Version;
        /// <summary>
        /// 公式表达类型
        /// </summary>
        public string Type;
    }
}
