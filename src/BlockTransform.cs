/*
 * Wraps an RSA-keyed cipher as a block transform: the constructor initializes it once in one
 * direction and caches its block sizes, and each block call converts the input bytes to a big
 * integer, processes it, and writes the result into the output array.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;

internal sealed class BlockTransform : IBlockTransform
{
    private CipherTransform cipher;
    private readonly int inputBlockSize;
    private readonly int outputBlockSize;
    public BlockTransform(bool forEncryption, RsaKeyParameters key)
    {
        cipher = new CipherTransform();
        cipher.Init(forEncryption, key);
        // Sizes are read after Init and then kept unchanged; GetBlockSize reports the input size.
        inputBlockSize = cipher.GetInputBlockSize();
        outputBlockSize = cipher.GetOutputBlockSize();
    }
    public int GetBlockSize()
    {
        return inputBlockSize;
    }
    public int GetOutputSize()
    {
        return outputBlockSize;
    }
    public int EncryptBlock(byte[] input, int inOff, int inLen, byte[] output, int outOff, System.Security.Cryptography.RandomNumberGenerator random)
    {
        BigInteger value = cipher.ConvertInput(input, inOff, inLen);
        BigInteger result = cipher.ProcessBlock(value);
        return cipher.ConvertOutput(result, output, outOff);
    }
}
