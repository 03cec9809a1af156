using System.Collections.Generic;

internal sealed class ByteBuffer : IByteStream
{
    private readonly List<byte> bytes = new List<byte>();

    public void TryReadByte(int index, out byte value)
    {
        value = index >= 0 && index < bytes.Count ? bytes[index] : (byte)0;
    }

    public void UpdateByte(int index, ref byte value)
    {
        byte old = 0;
        if (index == bytes.Count)
        {
            bytes.Add(value);
        }
        else
        {
            old = bytes[index];
            bytes[index] = value;
        }
        value = old;
    }

    public int Count()
    {
        return bytes.Count;
    }

    public void Clear()
    {
        bytes.Clear();
    }

    public void Dispose()
    {
    }
}
