/*
 * Lazily creates one shared MathInputControl and hands the same instance to every caller.
 */
using System;
using micautLib;

namespace WriteBoard.Common
{
    // micaut.dll Lib 的包装类

    public class MathInput
    {
        public static MathInputControl CreateInstance()
        {
            // The unlocked check skips locking once the control exists; the check inside the lock
            // stops two threads from both creating one.
            if (_mipControl == null)
            {
                lock (MathInput_Lock)
                {
                    if (_mipControl == null)
                    {
                          _mipControl = new MathInputControl();
                    }
                }
            }
            return _mipControl;
        }

        public static MathInputControl _mipControl = null;
        static Object MathInput_Lock = new Object();
        
    }
}
