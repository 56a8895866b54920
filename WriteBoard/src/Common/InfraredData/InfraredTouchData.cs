/*
 * Wraps a native touch library: the constructor opens the USB link, waits 50 ms, starts the data
 * stream and registers two callbacks, one for touch points and one for key data. Each callback
 * lands in a private method that passes the raw device record and data pointer unchanged to the
 * handler the caller supplied. Decoding the pointed-to memory, for example as TouchPointData or
 * _TouchKeyData records, is left to those handlers. The structs and enums are laid out for
 * marshaling, so field order and sizes matter.
 */
using System;  
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Common.InfraredData
{
    public class InfraredTouchData
    {

        /// <summary>
        /// Three 4-byte integers with no padding, 12 bytes per record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct _TouchKeyData
        {
            public Int32 AuxiliaryCode;
            public Int32 KeyValue1;
            public Int32 KeyValue2;
        }
        /// <summary>
        /// ComPortDevice takes the next value, 2.
        /// </summary>
        public enum DevicePortType : int
        {
            HidPortDevice = 1,
            ComPortDevice,
        };

        public struct DeviceInfo
        {
            public DevicePortType ePortType;


            public UInt16 nDevNo;
            public UInt16 nVendorID;
            public UInt16 nProductID;
            public UInt16 nVersionNumber;
            public UInt16 nMaxPointNumber;
            public UInt16 nSvnNumber;
            public UInt16 nChecksum;

            /// <summary>
            /// A bool field in a marshaled struct defaults to a 4-byte Win32 BOOL, not a single
            /// byte.
            /// </summary>
            public bool bIsWidthDataEn;

            /// <summary>
            /// ByValTStr places each string in a fixed inline buffer of SizeConst characters, so
            /// changing any size shifts every field after it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string ManufacturerString;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string ProductString;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string SerialNumberString;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string Barcode;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string DevName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string ShortDevName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string UsbDevName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string FeatureDevPathName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string CmdDevPathName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string DataDevPathName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string TouchDevPathName;
        }

        /// <summary>
        /// Values come in groups of three per button, in the order down, move, up: 1–3 primary, 4–6
        /// right, 7–9 middle, so 5 is a right-button move.
        /// </summary>
        public enum TouchState : int
        {
            TOUCH_NONE = 0,       //无效触点
            TOUCH_DOWN = 1,       //按下
            TOUCH_MOVE = 2,       //移动、保持
            TOUCH_UP = 3,          //弹起

            TOUCH_RIGHT_DOWN = 4,       //右键按下
            TOUCH_RIGHT_MOVE = 5,       //右键移动、保持
            TOUCH_RIGHT_UP = 6,          //右键弹起

            TOUCH_MIDDLE_DOWN = 7,       //中键按下
            TOUCH_MIDDLE_MOVE = 8,       //中键移动、保持
            TOUCH_MIDDLE_UP = 9          //中键弹起
        };

        /// <summary>
        /// Eight 4-byte fields (the enum is int-sized) make 32 bytes per point; Pack = 1 adds no
        /// padding here because every field is already 4-byte aligned.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TouchPointData
        {
            public Int32 c;
            public TouchState ts;
            public Int32 s;
            public Int32 x;
            public Int32 y;
            public Int32 w;
            public Int32 h;
            public Int32 p;
        }

        /// <summary>
        /// Marshals ten consecutive TouchPointData records, 320 bytes, as one block.
        /// </summary>
        public struct TouchPointData1
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public TouchPointData[] tc;
        }
        /// <summary>
        /// Handler shapes for the native callbacks: the data arrives as a raw pointer, and
        /// nMaxPointNum and the user pointer are passed along untouched.
        /// </summary>
        public delegate void TouchData_Delegate(DeviceInfo di, IntPtr pData, int nMaxPointNum, IntPtr obj);
        public delegate void KeyData_Delegate(DeviceInfo di, IntPtr pData, IntPtr pObj);

        [DllImport("TouchApi.dll")]
        public static extern int USB_Init();

        [DllImport("TouchApi.dll")]
        public static extern int USB_Exit();

        [DllImport("TouchApi.dll")]
        public static extern int StopTouchData();

        [DllImport("TouchApi.dll")]
        public static extern int StartTouchData();

        [DllImport("TouchApi.dll")]
        public static extern int ClearUsbData();

        [DllImport("TouchApi.dll")]
        public static extern int ImportData();

        /// <summary>
        /// Only the two registration calls use Cdecl; the other imports use the platform default
        /// calling convention.
        /// </summary>
        [DllImport("TouchApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int InitTouchData(TouchData_Delegate touchtest, IntPtr ptr);

        [DllImport("TouchApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int InitKeyData(KeyData_Delegate touchtest, IntPtr ptr);


        /// <summary>
        /// Holding the delegates given to native code in fields keeps them reachable; if the
        /// garbage collector collected one, the native library would be left calling a dead
        /// function pointer.
        /// </summary>
        TouchData_Delegate touchTest;
        /// <summary>
        /// These are the caller's handlers that the private callbacks forward to, so both must be
        /// non-null before any native data arrives.
        /// </summary>
        TouchData_Delegate touch;
        KeyData_Delegate keyData;
        KeyData_Delegate key;

        public InfraredTouchData(TouchData_Delegate touch,KeyData_Delegate key)
        {
            int nRet = -1;
            int isflag = -1;
            this.touch = touch;
            this.key = key;

            try
            {
                nRet = USB_Init();
                Thread.Sleep(50);
                isflag = StartTouchData();

                // The callbacks are registered only after the stream has been started, and each
                // gets IntPtr.Zero as its user pointer.
                touchTest = new TouchData_Delegate(TouchDataFun);
                InitTouchData(touchTest, IntPtr.Zero);

                //得到键盘数据

                keyData = new InfraredTouchData.KeyData_Delegate(KeyDataFun);   //把自定义的方法实例化为keyData
                InitKeyData(keyData, IntPtr.Zero);
            }
            catch (Exception e)
            {
                // Any exception, such as a missing TouchApi.dll or entry point, is written to the
                // console and the object is still constructed, possibly with no callbacks
                // registered.
                Console.WriteLine(e.ToString());
            }

        }

        /// <summary>
        /// Runs on whatever thread the native library calls it from, and forwards every argument
        /// unchanged.
        /// </summary>
        private void TouchDataFun(DeviceInfo DevInfo, IntPtr pDatas, int nMaxPointNum, IntPtr obj)
        {
            touch( DevInfo, pDatas,  nMaxPointNum,  obj);
        }

        private void KeyDataFun(DeviceInfo di, IntPtr pDatas, IntPtr pObj)
        {
                key( di,  pDatas,  pObj);

        }

        enum TouchDownType : int
        {
            clear=0,       
            save = 1,       
            up = 2,
            down=3,
            penColorBlack =4,
            penColorRed=5,
            penColorBlue = 6,
            exit=7
        };

        
    }


    }
