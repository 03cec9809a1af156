using System.Linq;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Xunit;

public class BlockTransformTests
{
    private static readonly AsymmetricCipherKeyPair Keys = GenerateKeys();

    private static readonly int ModulusBytes = (((RsaKeyParameters)Keys.Public).Modulus.BitLength + 7) / 8;

    private static AsymmetricCipherKeyPair GenerateKeys()
    {
        RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
        generator.Init(new KeyGenerationParameters(new SecureRandom(), 512));
        return generator.GenerateKeyPair();
    }

    private static BlockTransform Encryptor()
    {
        return new BlockTransform(true, (RsaKeyParameters)Keys.Public);
    }

    private static BlockTransform Decryptor()
    {
        return new BlockTransform(false, (RsaKeyParameters)Keys.Private);
    }

    [Fact]
    public void DecryptionGivesBackTheMessage()
    {
        byte[] message = { 0x45, 0x00, 0x82, 0xFF, 0x10 };
        byte[] cipher = new byte[ModulusBytes + 3];
        int written = Encryptor().EncryptBlock(message, 0, message.Length, cipher, 3, null);
        Assert.Equal(ModulusBytes, written);

        byte[] plain = new byte[ModulusBytes];
        int count = Decryptor().EncryptBlock(cipher, 3, written, plain, 0, null);
        Assert.Equal(message, plain.Take(count));
    }

    [Fact]
    public void BlockSizesFollowTheDirection()
    {
        Assert.Equal(ModulusBytes - 1, Encryptor().GetBlockSize());
        Assert.Equal(ModulusBytes, Encryptor().GetOutputSize());
        Assert.Equal(ModulusBytes, Decryptor().GetBlockSize());
        Assert.Equal(ModulusBytes - 1, Decryptor().GetOutputSize());
    }

    [Fact]
    public void InputLongerThanTheModulusIsRefused()
    {
        byte[] input = new byte[ModulusBytes + 1];
        Assert.Throws<DataLengthException>(() => Encryptor().EncryptBlock(input, 0, input.Length, new byte[ModulusBytes], 0, null));
    }
}
