/// <summary>
/// Static byte helpers that turn a short into two bytes and back, and join two arrays. A flag of
/// true means little-endian (low byte first) and false means big-endian, so bytesToShort with the
/// same flag undoes shortToBytes.
/// </summary>
public class TypeConvertUtil
{
    /// <summary>
    /// 将一个short类型转换成两位的byte[]类型
    /// </summary>
    /// <param name="s"></param>
    /// <param name="flag"> true:小端,false:大端</param>
    /// <returns></returns>
    public static byte[] shortToBytes(short s, bool flag)
    {
        byte[] bytes = new byte[2];
        if (flag)
        {
            // For example, 0x1234 gives {0x34, 0x12} with true and {0x12, 0x34} with false. The
            // byte cast keeps only the low 8 bits, so the sign bits from the shift on a negative
            // short are dropped.
            bytes[0] = (byte)s;
            bytes[1] = (byte)(s >> 8);
        }
        else
        {
            bytes[0] = (byte)(s >> 8);
            bytes[1] = (byte)s;
        }
        return bytes;
    }

    /// <summary>
    /// 将2个字节组成的byte[]解析成一个short类型
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="flag"> true:小端,false:大端</param>
    /// <returns></returns>
    public static short bytesToShort(byte[] bytes, bool flag)
    {
        if (flag)
        {
            // Only bytes[0] and bytes[1] are read, and a shorter array throws. The short cast
            // turns bit 15 into the sign, so {0xFF, 0xFF} gives -1.
            return (short)((bytes[0] & 0xff) | ((bytes[1] & 0xff) << 8));
        }
        else
        {
            return (short)(((bytes[0] & 0xff) << 8) | (bytes[1] & 0xff));
        }
    }

    /// <summary>
    /// 将2个byte[]进行拼接成一个新的byte[]
    /// </summary>
    /// <param name="bs1"></param>
    /// <param name="bs2"></param>
    /// <returns></returns>
    public static byte[] bytesUnite(byte[] bs1, byte[] bs2)
    {
        // The result holds bs1 followed by bs2. Empty inputs are allowed, and a null input throws
        // on Length.
        byte[] new_byte = new byte[bs1.Length + bs2.Length];
        int count = 0;
        for (int x = 0; x < bs1.Length; x++)
        {
            new_byte[count] = bs1[x];
            count++;
        }
        for (int y = 0; y < bs2.Length; y++)
        {
            new_byte[count] = bs2[y];
            count++;
        }

        return new_byte;
    }
}
