/*
 * Creates an IByteStream, preferring a SecureStringBuffer that passes a write, read and clear self
 * test, and otherwise falling back to ByteBuffer. Create calls TryCreateSecure, which builds the
 * secure buffer, runs SelfTest on it, disposes it if the test fails, and returns null so Create
 * can fall back.
 */
using System;

/// <summary>
/// 字节存储工厂类，创建可用的字节存储实例
/// </summary>
/// <remarks>
/// 优先使用安全字符串缓冲区，不可用时回退到普通字节缓冲区
/// </remarks>
static class ByteStoreFactory
{
    /// <summary>
    /// 创建字节存储
    /// </summary>
    /// <returns>通过自检的安全缓冲区，否则为普通字节缓冲区</returns>
    /// <remarks>
    /// 1. 先尝试创建安全缓冲区并进行读写自检
    /// 2. 自检失败或创建出错时使用普通字节缓冲区
    /// </remarks>
    public static IByteStream Create()
    {
        // 优先尝试安全缓冲区
        IByteStream store = TryCreateSecure();
        if (store != null)
        {
            return store;
        }
        
        // 回退到普通字节缓冲区
        return new ByteBuffer();
    }

    private static IByteStream TryCreateSecure()
    {
        // ThreadAbortException and ThreadInterruptedException do not match the filter and
        // propagate; any other exception from construction or the self test becomes null.
        try
        {
            SecureStringBuffer buffer = new SecureStringBuffer();
            if (SelfTest(buffer))
            {
                return buffer;
            }
            else
            {
                buffer.Dispose();
                return null;
            }
        }
        catch (Exception ex) when (!IsCritical(ex))
        {
            return null;
        }
    }

    private static bool IsCritical(Exception ex)
    {
        // 线程中止等系统级异常不应被忽略
        return ex is System.Threading.ThreadAbortException ||
               ex is System.Threading.ThreadInterruptedException;
    }

    private static bool SelfTest(IByteStream store)
    {
        // The values cover zero, a byte with the high bit set (0x82), and the maximum byte value.
        byte[] testBytes = new byte[] { 0, 0x82, 0xFF };
        for (int i = 0; i < testBytes.Length; i++)
        {
            byte b = testBytes[i];
            store.UpdateByte(i, ref b);
        }
        // Writing indices 0, 1 and 2 must leave exactly three bytes in the store.
        if (store.Count() != testBytes.Length)
        {
            return false;
        }
        for (int i = 0; i < testBytes.Length; i++)
        {
            byte b;
            store.TryReadByte(i, out b);
            if (b != testBytes[i])
            {
                return false;
            }
        }
        // Clear must bring Count back to zero, so a store that passes is returned empty.
        store.Clear();
        if (store.Count() != 0)
        {
            return false;
        }
        return true;
    }
}
