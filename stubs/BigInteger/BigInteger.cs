// Stand-in for the classic (Chew Keong / Mono.Math-style) BigInteger class, handed on to System.Numerics.BigInteger.
using System;
using System.Globalization;
using Num = System.Numerics.BigInteger;

public class BigInteger
{
    // The classic class holds 70 32-bit words; a negative value's bytes are its two's complement over that width.
    const int MaxBytes = 70 * 4;

    readonly Num m_value;

    public BigInteger() { m_value = Num.Zero; }

    public BigInteger(long value) { m_value = value; }

    public BigInteger(BigInteger other) { m_value = other.m_value; }

    // Big-endian unsigned bytes, most significant first.
    public BigInteger(byte[] inData)
    {
        m_value = new Num(inData ?? new byte[0], isUnsigned: true, isBigEndian: true);
    }

    // Digits in the given radix (2..36), optional leading '-'.
    public BigInteger(string value, int radix)
    {
        string s = value.Trim().ToUpperInvariant();
        bool negative = s.StartsWith("-");
        if (negative) s = s.Substring(1);
        Num r = Num.Zero;
        foreach (char c in s)
        {
            int d = c >= '0' && c <= '9' ? c - '0' : (c >= 'A' && c <= 'Z' ? c - 'A' + 10 : 99);
            if (d >= radix) throw new ArithmeticException("Invalid string in constructor.");
            r = r * radix + d;
        }
        m_value = negative ? -r : r;
    }

    BigInteger(Num value) { m_value = value; }

    public Num ToNumerics() { return m_value; }

    public static BigInteger FromNumerics(Num value) { return new BigInteger(value); }

    // Big-endian bytes without leading zeros (one zero byte for 0), as the classic getBytes.
    public byte[] getBytes()
    {
        if (m_value.Sign >= 0)
        {
            if (m_value.IsZero) return new byte[] { 0 };
            return m_value.ToByteArray(isUnsigned: true, isBigEndian: true);
        }
        byte[] full = ((Num.One << (MaxBytes * 8)) + m_value).ToByteArray(isUnsigned: true, isBigEndian: true);
        return full;
    }

    // this^exp mod n; a negative base gives -(|this|^exp mod n) for an odd exponent, as the classic class.
    public BigInteger modPow(BigInteger exp, BigInteger n)
    {
        if (exp.m_value.Sign < 0) throw new ArithmeticException("Positive exponents only.");
        Num mod = Num.Abs(n.m_value);
        if (m_value.Sign >= 0) return new BigInteger(Num.ModPow(m_value, exp.m_value, mod));
        Num r = Num.ModPow(-m_value, exp.m_value, mod);
        if (!exp.m_value.IsEven) r = -r;
        return new BigInteger(r);
    }

    public static implicit operator BigInteger(long value) { return new BigInteger(value); }

    public static implicit operator BigInteger(int value) { return new BigInteger((long)value); }

    public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.m_value + b.m_value); }

    public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.m_value - b.m_value); }

    public static BigInteger operator -(BigInteger a) { return new BigInteger(-a.m_value); }

    public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.m_value * b.m_value); }

    public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(Num.Divide(a.m_value, b.m_value)); }

    // Remainder with the dividend's sign, as the classic class.
    public static BigInteger operator %(BigInteger a, BigInteger b) { return new BigInteger(Num.Remainder(a.m_value, b.m_value)); }

    public static bool operator <(BigInteger a, BigInteger b) { return a.m_value < b.m_value; }

    public static bool operator >(BigInteger a, BigInteger b) { return a.m_value > b.m_value; }

    public static bool operator <=(BigInteger a, BigInteger b) { return a.m_value <= b.m_value; }

    public static bool operator >=(BigInteger a, BigInteger b) { return a.m_value >= b.m_value; }

    // Value equality; null compares equal only to null.
    public static bool operator ==(BigInteger a, BigInteger b)
    {
        if (ReferenceEquals(a, b)) return true;
        if ((object)a == null || (object)b == null) return false;
        return a.m_value == b.m_value;
    }

    public static bool operator !=(BigInteger a, BigInteger b) { return !(a == b); }

    public override bool Equals(object o)
    {
        BigInteger b = o as BigInteger;
        return (object)b != null && b.m_value == m_value;
    }

    public override int GetHashCode() { return m_value.GetHashCode(); }

    public override string ToString() { return m_value.ToString(CultureInfo.InvariantCulture); }

    public string ToHexString()
    {
        if (m_value.Sign < 0) return "-" + (-this).ToHexString();
        string hex = m_value.ToString("X", CultureInfo.InvariantCulture).TrimStart('0');
        return hex.Length == 0 ? "0" : hex;
    }
}
