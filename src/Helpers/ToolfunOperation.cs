/*
 * Converts between byte arrays and marshalable structures by staging the data in a temporary block
 * of unmanaged memory sized with Marshal.SizeOf, which is always freed in a finally block.
 */
using System;
using System.Runtime.InteropServices;

namespace CyriNex
{
    /// <summary>
    /// 结构体与字节数组互转
    /// </summary>
    public class ToolfunOperation
    {
        /// <summary>
        /// 字节数组转结构体；字节不够时其余字段为 0
        /// </summary>
        public static object BytesToStuct(byte[] bytes, Type type)
        {
            int size = Marshal.SizeOf(type);
            byte[] buffer = new byte[size];
            // Short input leaves the rest zero and extra input is ignored; for example, with an
            // 8-byte structure, 5 bytes fill the first five and the last three stay zero.
            Array.Copy(bytes, buffer, Math.Min(bytes.Length, size));
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(buffer, 0, structPtr, size);
                return Marshal.PtrToStructure(structPtr, type);
            }
            finally
            {
                Marshal.FreeHGlobal(structPtr);
            }
        }

        /// <summary>
        /// 结构体转字节数组，结果长度为 size（结构体较小时其余字节为 0）
        /// </summary>
        public static byte[] StructureToByteArray(object obj, int size)
        {
            int structSize = Marshal.SizeOf(obj);
            // The block must hold the whole structure even when size is smaller, because
            // StructureToPtr writes all of it.
            int allocSize = Math.Max(size, structSize);
            byte[] buffer = new byte[allocSize];
            IntPtr structPtr = Marshal.AllocHGlobal(allocSize);
            try
            {
                // 先清零，再写入结构体
                Marshal.Copy(buffer, 0, structPtr, allocSize);
                Marshal.StructureToPtr(obj, structPtr, false);
                Marshal.Copy(structPtr, buffer, 0, allocSize);
            }
            finally
            {
                Marshal.FreeHGlobal(structPtr);
            }
            byte[] bytes = new byte[size];
            // Trims or pads to size: a 12-byte structure asked for 16 bytes gets 4 trailing zeros,
            // and asked for 8 it gives its first 8 bytes.
            Array.Copy(buffer, bytes, size);
            return bytes;
        }
    }
}
