/*
 * Declares an integer pair struct and separate interfaces for block encryption with a
 * caller-supplied random source, cursor-style iteration, flushing, and indexed disposable byte
 * storage; nothing here shares state or requires a call order.
 */
using System;
using System.Security.Cryptography;

internal struct IntPair
{
	public int First;

	public int Second;
}

internal interface IBlockTransform
{
	int GetBlockSize();

	int GetOutputSize();

	int EncryptBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random);
}

internal interface ICursorSource
{
	ICursor GetCursor();
}

internal interface ICursor
{
	bool MoveNext();

	object GetCurrent();

	void Reset();
}

internal interface IFlushable
{
	void Flush();
}

internal interface IByteStream : IDisposable
{
	void TryReadByte(int index, out byte value);

	/// <summary>
	/// The value is passed by ref, so an implementation can both read the caller's byte and
	/// overwrite it.
	/// </summary>
	void UpdateByte(int index, ref byte value);

	int Count();

	void Clear();
}
