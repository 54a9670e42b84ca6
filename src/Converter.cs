/*
 * Turns marshalled structs into byte arrays and zero-terminated UTF-8 bytes into strings, for
 * building and reading network messages.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

// 字节与结构、字符串的转换
public static class Converter
{
	// 结构按内存布局转成字节
	public static byte[] Struct2Bytes(object obj)
	{
		int size = Marshal.SizeOf(obj);
		byte[] bytes = new byte[size];
		IntPtr ptr = Marshal.AllocHGlobal(size);
		try
		{
			Marshal.StructureToPtr(obj, ptr, false);
			Marshal.Copy(ptr, bytes, 0, size);
		}
		finally
		{
			// Freed in finally, so the unmanaged buffer is released even when marshalling throws.
			Marshal.FreeHGlobal(ptr);
		}
		return bytes;
	}

	// UTF-8字节转字符串，到第一个0为止
	public static string Bytes2String(byte[] bytes)
	{
		if (bytes == null)
			return string.Empty;
		// Bytes 41 42 00 43 give "AB"; with no zero byte the whole array is decoded.
		int len = Array.IndexOf(bytes, (byte)0);
		return Encoding.UTF8.GetString(bytes, 0, len < 0 ? bytes.Length : len);
	}

	// 去掉结尾的0和空白
	public static string RealTrim(byte[] bytes)
	{
		return Bytes2String(bytes).Trim();
	}

	public static string RealTrim(ref byte[] bytes)
	{
		// The ref form reads the same bytes and leaves the array untouched.
		return RealTrim(bytes);
	}
}
