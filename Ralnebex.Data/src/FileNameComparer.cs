/*
 * Orders items by their ToString text using StrCmpLogicalW, so "file2" sorts before "file10";
 * nulls sort first.
 */
using System.Collections.Generic;

namespace Ralnebex.Data
{
    public class FileNameComparer<T> : IComparer<T>
    {
        public int Compare(T a, T b)
        {
            // Two nulls compare equal, and a non-null item always sorts after null.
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
