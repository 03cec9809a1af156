using System;
using System.Runtime.InteropServices;
using System.Security;

internal sealed class SecureStringBuffer : IByteStream
{
    private readonly SecureString chars = new SecureString();

    public void TryReadByte(int index, out byte value)
    {
        value = 0;
        if (index < 0 || index >= chars.Length)
        {
            return;
        }
        IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(chars);
        try
        {
            value = (byte)Marshal.ReadInt16(text, index * 2);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(text);
        }
    }

    public void UpdateByte(int index, ref byte value)
    {
        byte old = 0;
        if (index == chars.Length)
        {
            chars.AppendChar((char)value);
        }
        else
        {
            TryReadByte(index, out old);
            chars.SetAt(index, (char)value);
        }
        value = old;
    }

    public int Count()
    {
        return chars.Length;
    }

    public void Clear()
    {
        chars.Clear();
    }

    public void Dispose()
    {
        chars.Dispose();
    }
}
