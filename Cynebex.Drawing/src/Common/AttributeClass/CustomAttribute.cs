using System;

namespace Cynebex.Drawing.Common.AttributeClass
{
    /// <summary>
    /// Names a public member of the board for a tool list, with a description (Chinese in the code).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = false)]
    public class CustomAttribute : Attribute
    {
        public CustomAttribute(string name, string desc)
        {
            Name = name;
            Desc = desc;
        }

        public string Name { get; }
        public string Desc { get; }
    }
}
