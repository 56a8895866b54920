using System;

namespace Cynebex.Drawing.Common.Utility
{
    /// <summary>
    /// An extension module listed in Config.ExtandList (saved with the XML config and read from the
    /// legacy binary one).
    /// </summary>
    [Serializable]
    public class SubModule
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }
}
