/*
 * Orders items by their ToString text using StrCmpLogicalW, the Windows logical compare that sorts
 * "file2" before "file10"; null sorts before any value.
 */
using System.Collections.Generic;

namespace Cynebex.Data
{
    public class FileNameComparer<T> : IComparer<T>
    {
        public int Compare(T a, T b)
        {
            if (a == null && b == null)
            {
                return 0;
            }
            if (a == null)
            {
                return -1;
            }
            if (b == null)
            {
                return 1;
            }
            return NativeMethods.StrCmpLogicalW(a.ToString(), b.ToString());
        }
    }
}
