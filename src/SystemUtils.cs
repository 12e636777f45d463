/*
 * Returns host and process information read from Environment, RuntimeInformation and the current
 * Process.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 系统信息帮助类
    /// </summary>
    public static class SystemUtils
    {
        /// <summary>
        /// 服务器名称
        /// </summary>
        public static string GetMachineName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// 操作系统版本
        /// </summary>
        public static OperatingSystem GetOSVersion()
        {
            return Environment.OSVersion;
        }

        /// <summary>
        /// 运行时框架版本
        /// </summary>
        public static string GetNETFrameworkVersion()
        {
            return System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription;
        }

        /// <summary>
        /// 当前进程占用内存(字节)
        /// </summary>
        public static long GetUsedMemoryBytes()
        {
            // The Process object is disposed after reading. WorkingSet64 is the physical memory
            // mapped to the process, in bytes, which is not the managed heap size.
            using (var process = System.Diagnostics.Process.GetCurrentProcess())
            {
                return process.WorkingSet64;
            }
        }
    }
}
