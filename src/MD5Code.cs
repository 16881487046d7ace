/*
 * Turns a string into text and back by repacking its bytes into 6-bit groups, three input bytes to
 * four values as in Base64. Encode then adds 60 to each value, so every output byte lies between
 * 60 and 123. Decode subtracts 60 and rebuilds three bytes from each four. Both sides convert with
 * Encoding.Default.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using System.Security.Cryptography;



public class MD5Code
{
    public static string Encode(string source)
    {
        //转换为字节数组
        byte[] byteSrc = System.Text.Encoding.Default.GetBytes(source);
        byte[] byteDes;

        //判断转换后该申请的字节数组长度
        if (byteSrc.Length % 3 == 0)
        {
            // A partial trailing group needs one extra slot. For example, 4 input bytes give
            // 4*4/3+1 = 6 values: 5 full groups plus 2 leftover bits.
            byteDes = new byte[byteSrc.Length * 4 / 3];
        }
        else
        {
            byteDes = new byte[byteSrc.Length * 4 / 3 + 1];
        }

        byte[] byte_6 = new byte[1];

        //转换位置数组
        System.Collections.BitArray ba1 = new System.Collections.BitArray(byteSrc);

        //6位临时数组
        System.Collections.BitArray ba2 = new System.Collections.BitArray(6);

        //需要转换为8的倍数的位置数组
        System.Collections.BitArray ba3 = new System.Collections.BitArray(ba1.Length);

        // BitArray stores each byte least significant bit first, so this loop reverses the bits
        // within every byte to get them in most-significant-first order.
        for (int i = 0, row = ba1.Length / 8; i < row; i++)
        {
            for (int j = 7; j >= 0; j--)
            {
                ba3[i * 8 + j] = ba1[i * 8 + 7 - j];
            }
        }


        //拼接
        for (int i = 0, row = ba1.Length / 6; i < row; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                // Writing the group's first bit to index 5 makes it the high bit, so CopyTo leaves
                // the group's value, 0 to 63, in byte_6[0].
                ba2[5 - j] = ba3[i * 6 + j];
            }
            ba2.CopyTo(byte_6, 0);
            byteDes[i] = byte_6[0];
        }


        // Leftover bits that do not fill a 6-bit group go into the high end of the last value. For
        // example, one input byte leaves its low 2 bits, which land in bits 4 and 5.
        if (byteSrc.Length % 3 == 1)
        {
            byteDes[byteDes.Length - 1] = (byte)((byte)(byteSrc[byteSrc.Length - 1] << 6) >> 2);
        }
        else if (byteSrc.Length % 3 == 2)
        {
            byteDes[byteDes.Length - 1] = (byte)((byte)(byteSrc[byteSrc.Length - 1] << 4) >> 2);
        }

        for (int i = 0; i < byteDes.Length; i++)
        {
            byteDes[i] += 60;
        }

        return System.Text.Encoding.Default.GetString(byteDes);
    }

    public static string Decode(string source)
    {
        //转换为字节数组
        byte[] byteSrc = System.Text.Encoding.Default.GetBytes(source);

        //分配要返回的字节数组(4/3)
        byte[] byteDes = new byte[byteSrc.Length * 3 / 4];

        for (int i = 0; i < byteSrc.Length; i++)
        {
            // Removes the offset of 60 added by Encode before the bits are regrouped.
            byteSrc[i] -= 60;
        }

        for (int i = 0, row = byteSrc.Length / 4; i < row; i++)
        {
            byteDes[i * 3] = (byte)((byte)(byteSrc[i * 4] << 2) + (byte)(byteSrc[i * 4 + 1] >> 4));
            byteDes[i * 3 + 1] = (byte)((byte)(byteSrc[i * 4 + 1] << 4) + (byte)(byteSrc[i * 4 + 2] >> 2));
            byteDes[i * 3 + 2] = (byte)((byte)(byteSrc[i * 4 + 2] << 6) + byteSrc[i * 4 + 3]);
        }

        // A trailing group of 3 or 2 encoded values yields 2 or 1 output bytes, rebuilt here from
        // the last values.
        if (byteDes.Length % 3 == 2)
        {
            byteDes[byteDes.Length - 2] = (byte)((byte)(byteSrc[byteSrc.Length - 3] << 2) + (byte)(byteSrc[byteSrc.Length - 2] >> 4));
            byteDes[byteDes.Length - 1] = (byte)((byte)(byteSrc[byteSrc.Length - 2] << 4) + (byte)(byteSrc[byteSrc.Length - 1] >> 2));
        }

        else if (byteDes.Length % 3 == 1)
        {
            byteDes[byteDes.Length - 1] = (byte)((byte)(byteSrc[byteSrc.Length - 2] << 2) + (byte)(byteSrc[byteSrc.Length - 1] >> 4));
        }

        return System.Text.Encoding.Default.GetString(byteDes);
    }
}
