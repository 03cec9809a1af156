using System;
using Xunit;

public class ByteStoreTests
{
    [Fact]
    public void CreatedStoreKeepsHighBytes()
    {
        byte[] written = { 0, 0x82, 0xFF };
        using (IByteStream store = ByteStoreFactory.Create())
        {
            Assert.IsType<SecureStringBuffer>(store);
            for (int i = 0; i < written.Length; i++)
            {
                byte b = written[i];
                store.UpdateByte(i, ref b);
            }
            for (int i = 0; i < written.Length; i++)
            {
                byte b;
                store.TryReadByte(i, out b);
                Assert.Equal(written[i], b);
            }
        }
    }

    [Theory]
    [InlineData(typeof(SecureStringBuffer))]
    [InlineData(typeof(ByteBuffer))]
    public void UpdateHandsBackOldByteAndClearEmpties(Type type)
    {
        using (IByteStream store = (IByteStream)Activator.CreateInstance(type))
        {
            byte value = 7;
            store.UpdateByte(0, ref value);
            Assert.Equal(0, value);
            value = 0x90;
            store.UpdateByte(0, ref value);
            Assert.Equal(7, value);
            store.TryReadByte(1, out value);
            Assert.Equal(0, value);
            store.Clear();
            Assert.Equal(0, store.Count());
        }
    }
}
