/*
 * Converts integer and floating-point values between the host's byte order and big- or
 * little-endian order for network data. Each public method checks BitConverter.IsLittleEndian and
 * either returns the value unchanged or reverses its bytes through a private swapByteOrder
 * overload. Reversing twice restores the original value, so the same call converts in both
 * directions, to and from the wire. Integer swaps use shifts and masks, while double and float
 * swaps reverse the byte array that BitConverter produces.
 */
using System;

namespace ZendaRa
{
	public class Converter
	{
		/// <summary>
		/// 获取大端模式
		/// </summary>
		/// <param name="value">值.</param>
		public static int GetBigEndian (int value)
		{
			// On a little-endian host the bytes must be reversed to reach big-endian order, while
			// on a big-endian host the value is already in network order.
			if (BitConverter.IsLittleEndian) {
				return swapByteOrder (value);
			}

			return value;
		}

		/// <summary>
		/// 获取大端模式
		/// </summary>
		/// <param name="value">Value.</param>
		public static ushort GetBigEndian (ushort value)
		{
			if (BitConverter.IsLittleEndian) {
				return swapByteOrder (value);
			}

			return value;
		}

		/// <summary>
		/// 获取大端模式
		/// </summary>
		/// <param name="value">Value.</param>
		public static uint GetBigEndian (uint value)
		{
			if (BitConverter.IsLittleEndian) {
				return swapByteOrder (value);
			}

			return value;
		}

		/// <summary>
		/// 获取大端模式
		/// </summary>
		/// <param name="value">Value.</param>
		public static long GetBigEndian (long value)
		{
			if (BitConverter.IsLittleEndian) {
				return swapByteOrder (value);
			}

			return value;
		}

		/// <summary>
		/// 获取大端模式
		/// </summary>
		/// <param name="value">Value.</param>
		public static double GetBigEndian (double value)
		{
			if (BitConverter.IsLittleEndian) {
				return swapByteOrder (value);
			}

			return value;
		}

		/// <summary>
		/// 获取大端模式
		/// </summary>
		/// <param name="value">Value.</param>
		public static float GetBigEndian (float value)
		{
			if (BitConverter.IsLittleEndian) {
				// There is no float overload of swapByteOrder, so the four bytes of the float are
				// reversed inline.
				byte[] tmp = BitConverter.GetBytes (value);
				Array.Reverse (tmp, 0, tmp.Length);
				return BitConverter.ToSingle (tmp, 0);
			}

			return value;
		}

		/// <summary>
		/// 获取小端模式
		/// </summary>
		/// <param name="value">Value.</param>
		public static int GetLittleEndian (int value)
		{
			// On a little-endian host the value is already little-endian, so it is returned
			// unchanged.
			if (BitConverter.IsLittleEndian) {
				return value;
			}

			return swapByteOrder (value);
		}

		/// <summary>
		/// 获取小端模式
		/// </summary>
		/// <param name="value">Value.</param>
		public static uint GetLittleEndian (uint value)
		{
			if (BitConverter.IsLittleEndian) {
				return value;
			}

			return swapByteOrder (value);
		}

		/// <summary>
		/// 获取小端模式
		/// </summary>
		/// <param name="value">Value.</param>
		public static ushort GetLittleEndian (ushort value)
		{
			if (BitConverter.IsLittleEndian) {
				return value;
			}

			return swapByteOrder (value);
		}

		/// <summary>
		/// 获取小端模式
		/// </summary>
		/// <param name="value">Value.</param>
		public static double GetLittleEndian (double value)
		{
			if (BitConverter.IsLittleEndian) {
				return value;
			}

			return swapByteOrder (value);
		}

		// 字节顺序交换  
		private static int swapByteOrder (int value)
		{
			// Each byte moves to its mirror position, so 0x12345678 becomes 0x78563412, and the
			// 0xFF mask after the arithmetic right shift discards sign-extended bits for negative
			// inputs.
			int rv = (int)(
				(0xFF & (value >> 24))
				| (0xFF00 & (value >> 8))
				| (0xFF0000 & (value << 8))
				| (0xFF000000 & (value << 24))
			);

			return rv;
		}

		// 字节顺序交换  
		private static long swapByteOrder (long value)
		{
			// Working on ulong makes right shifts logical, so no sign bits leak into the result
			// before the masks apply.
			ulong i = (ulong)value;
			ulong rv = (0xFF & (i >> 56)) |
						(0xFF00 & (i >> 40)) |
						(0xFF0000 & (i >> 24)) |
						(0xFF000000 & (i >> 8)) |
						(0xFF00000000 & (i << 8)) |
						(0xFF0000000000 & (i << 24)) |
						(0xFF000000000000 & (i << 40)) |
						(0xFF00000000000000 & (i << 56));

			return (long)rv;
		}

		private static ushort swapByteOrder (ushort value)
		{
			// 0x1234 becomes 0x3412.
			return (ushort)((0xFF & (value >> 8))
			| (0xFF00 & (value << 8)));
		}

		private static uint swapByteOrder (uint value)
		{
			uint rv = (
				(0xFF & (value >> 24))
				| (0xFF00 & (value >> 8))
				| (0xFF0000 & (value << 8))
				| (0xFF000000 & (value << 24))
			);

			return rv;
		}

		private static double swapByteOrder (double value)
		{
			byte[] tmp = System.BitConverter.GetBytes (value);
			Array.Reverse (tmp, 0, tmp.Length);
			return BitConverter.ToDouble (tmp, 0);
		}
	}
}
