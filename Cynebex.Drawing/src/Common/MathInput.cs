/*
 * Lazily creates one shared math input control from a fixed COM class id and returns it on every
 * call.
 */
using System;
using System.Windows.Automation;

namespace Cynebex.Drawing.Common
{
    public class MathInput
    {
        public static micautLib.MathInputControl _mipControl = null;
        private static object MathInput_Lock = new object();
        public static micautLib.MathInputControl CreateInstance()
        {
            if (_mipControl == null)
            {
                // Double-checked locking: the null test is repeated inside the lock, so two
                // threads that both pass the first test create only one instance between them.
                lock (MathInput_Lock)
                {
                    if (_mipControl == null)
                    {
                        Type tp = Type.GetTypeFromCLSID(new Guid("C561816C-14D8-4090-830C-98D994B21C7B")); //定义mathinput ActiveX
                        _mipControl = (micautLib.MathInputControl)Activator.CreateInstance(tp);
                    }
                }
            }
            return _mipControl;
        }
    }
}
