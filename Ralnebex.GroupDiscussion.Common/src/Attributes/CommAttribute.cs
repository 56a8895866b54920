/*
 * Declares a metadata attribute that tags types, constructors, methods, properties and fields with
 * a name, a method string and an optional detail text; one target can carry several of them, and
 * derived types inherit them.
 */
using System;

namespace Ralnebex.GroupDiscussion.Attributes
{
    /// <summary>
    /// 通信相关属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    internal class CommAttribute : Attribute
    {
        /// <summary>
        /// 命名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 调用方法
        /// </summary>
        public string Method { get; set; }


        /// <summary>
        /// 详细说明
        /// </summary>
        public string Detail { get; set; }

        /// <summary>
        /// Detail falls back to an empty string when the caller leaves it out.
        /// </summary>
        public CommAttribute(string name, string method, string detail = "")
        {
            Name = name;
            Method = method;
            Detail = detail;
        }

    }
}
