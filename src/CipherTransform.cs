using System;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Math;

internal sealed class CipherTransform : RsaCoreEngine
{
    public int ConvertOutput(BigInteger result, byte[] output, int outOff)
    {
        byte[] bytes = base.ConvertOutput(result);
        Array.Copy(bytes, 0, output, outOff, bytes.Length);
        return bytes.Length;
    }
}
