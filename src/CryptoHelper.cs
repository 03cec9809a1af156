using System;

internal static class CryptoHelper
{
    public static readonly Random RandomSource = new Random();
}
