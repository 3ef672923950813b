/*
 * Turns a string into a reversible text form and back. Encode splits the bytes into 6-bit groups,
 * most significant bit first, and offsets each group by 60. Decode subtracts 60 and repacks every
 * four groups into three bytes. Both sides go through Encoding.Default, so they only invert each
 * other under the same default encoding.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Security.Cryptography;
using System;
public class MD5Code
{
	public static string Encode (String source)
	{
		byte[] src = System.Text.Encoding.Default.GetBytes(source);
		byte[] main = null;
		// Gives four output slots per three input bytes, plus one for a partial tail: 4 bytes hold
		// 32 bits, which makes 5 full slots and one more.
		if (src.Length % 3 == 0){
			main = new byte[src.Length * 4 / 3];
		}else{
			main = new byte[src.Length * 4 / 3 + 1];
		}
 
		byte[] destination = new byte[1];
		System.Collections.BitArray body = new System.Collections.BitArray(src);

		System.Collections.BitArray slice = new System.Collections.BitArray(6);
		
//反转每八位
		System.Collections.BitArray body2 = new System.Collections.BitArray(body.Length);
		// BitArray stores each byte lowest bit first, so reversing within each byte puts the bits
		// in reading order.
		for (int i=0, j = body.Length / 8; i < j; i++){
			for (int k =7; k >= 0; k--){
				body2[i * 8 + k] = body[i * 8 + 7 - k];
			}
		}
//以六位为单位转码
		for (int i = 0,j = body.Length / 6; i < j; i++){
			for (int k = 0; k < 6; k++){
				// The first bit of each group lands in slice bit 5, so CopyTo yields a value from
				// 0 to 63.
				slice[5 - k] = body2[i * 6 + k];
			}
			slice.CopyTo(destination, 0);
			main[i] = destination[0];
		}
//解决最后不足6位的情况
		if (src.Length % 3 == 1){
			main[main.Length - 1] = (byte)((byte)(src[src.Length - 1] << 6) >> 2);
		}else if (src.Length %3 == 2){
			main[main.Length - 1] = (byte)((byte)(src[src.Length - 1] << 4) >> 2);
		}
//给每一位加60
		for (int i = 0; i < main.Length; i++){
			main[i] = (byte)(main[i] + 60);
		}

		return System.Text.Encoding.Default.GetString(main);
	}

	public static string Decode (String source)
	{
		byte[] src = System.Text.Encoding.Default.GetBytes(source);
		byte[] main = new byte[src.Length * 3 / 4];
//给每一位减60
		for (int i = 0; i < src.Length; i++){
			src[i] = (byte)(src[i] - 60);
		}

//解码
		for (int i =0, j = src.Length / 4; i < j; i++){
			main[i * 3] = (byte)((byte)(src[i * 4] << 2) + (byte)(src[i * 4 + 1] >> 4));
			main[i * 3 + 1] = (byte)((byte)(src[i * 4 + 1] << 4) + (byte)(src[i * 4 + 2] >>2));
			main[i * 3 + 2] = (byte)((byte)(src[i * 4 + 2] << 6) + (byte)(src[i * 4 + 3]));
		}
//解决最后剩余一位的情况
//解决最后剩余两位的情况
		if (main.Length % 3 == 2){
			main[main.Length - 2] = (byte)((byte)(src[src.Length - 3] << 2) + (byte)(src[src.Length - 2] >> 4));
			main[main.Length - 1] = (byte)((byte)(src[src.Length - 2] << 4) + (byte)(src[src.Length - 1] >> 2));
		}else if (main.Length % 3 == 1){
			main[main.Length - 1] = (byte)((byte)(src[src.Length - 2] << 2) + (byte)(src[src.Length - 1] >> 4));
		}
		return System.Text.Encoding.Default.GetString(main);
	}
}
