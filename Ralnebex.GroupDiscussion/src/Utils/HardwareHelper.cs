/*
 * Builds a machine code from WMI hardware values: GetWmiValue reads one property of one WMI class
 * across all returned instances, and GetMNum hashes the CPU and baseboard values together with
 * MD5.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Ralnebex.GroupDiscussion.Utils
{
    /// <summary>
    /// 硬件信息
    /// </summary>
    public class HardwareHelper
    {
        /// <summary>
        /// 机器码：CPU序列号与主板序列号的MD5，取16位十六进制字符（16字节UTF-8）
        /// </summary>
        public string GetMNum()
        {
            string info = GetWmiValue("Win32_Processor", "ProcessorId") + GetWmiValue("Win32_BaseBoard", "SerialNumber");
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(info));
                // BitConverter gives uppercase hex pairs joined by dashes; with the dashes
                // removed, 32 characters remain, and the first 16 cover the first 8 of the 16 hash
                // bytes.
                return BitConverter.ToString(hash).Replace("-", "").Substring(0, 16);
            }
        }

        private static string GetWmiValue(string wmiClass, string property)
        {
            StringBuilder sb = new StringBuilder();
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher($"SELECT {property} FROM {wmiClass}"))
            {
                foreach (ManagementBaseObject mo in searcher.Get())
                {
                    // Values from several instances, such as more than one processor, are joined
                    // in query order with no separator, and a null value adds nothing.
                    sb.Append(mo[property]?.ToString().Trim());
                }
            }
            return sb.ToString();
        }
    }
}
