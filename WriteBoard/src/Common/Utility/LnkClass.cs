/*
 * Serializable record holding three strings, Icon, Path and Name, with no behavior.
 */
using System;
using System.Xml.Serialization;

namespace Cynebex.Drawing.Common.Utility
{
    [Serializable]
    public class LnkClass
    {
        public string Icon { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
    }
}
