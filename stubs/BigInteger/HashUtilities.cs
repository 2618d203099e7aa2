// Stand-in for the SRP code's HashUtilities helper (namespace Cryptography), handed on to System.Security.Cryptography.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Cryptography
{
    public static class HashUtilities
    {
        // Hashes the brokers' bytes one after another; the digest read as a big-endian unsigned number.
        public static BigInteger HashToBigInteger(HashAlgorithm algorithm, params HashDataBroker[] brokers)
        {
            return new BigInteger(FinalizeHash(algorithm, brokers));
        }

        public static byte[] FinalizeHash(HashAlgorithm algorithm, params HashDataBroker[] brokers)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (HashDataBroker broker in brokers)
                    if (broker != null) stream.Write(broker.RawData, 0, broker.Length);
                byte[] data = stream.ToArray();
                lock (algorithm) return algorithm.ComputeHash(data);
            }
        }

        // MD5 of the UTF-8 text, as 32 upper-case hex digits.
        public static string CalculateMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
                return ArrayToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? string.Empty)));
        }

        // Bytes as upper-case hex digits, two per byte.
        public static string ArrayToString(byte[] data)
        {
            if (data == null) return string.Empty;
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        // A zero byte put in front, so the bytes read as a positive number.
        public static byte[] AddZeroFirst(byte[] data)
        {
            if (data == null) return new byte[] { 0 };
            byte[] r = new byte[data.Length + 1];
            Buffer.BlockCopy(data, 0, r, 1, data.Length);
            return r;
        }

        public class HashDataBroker
        {
            internal readonly byte[] RawData;

            public HashDataBroker(byte[] data) { RawData = data ?? new byte[0]; }

            public int Length { get { return RawData.Length; } }

            public static implicit operator HashDataBroker(byte[] data) { return new HashDataBroker(data); }

            // Text as its UTF-8 bytes.
            public static implicit operator HashDataBroker(string text) { return new HashDataBroker(Encoding.UTF8.GetBytes(text ?? string.Empty)); }

            // A number as its getBytes() bytes (big-endian, no leading zeros).
            public static implicit operator HashDataBroker(BigInteger value) { return value == null ? new HashDataBroker(new byte[0]) : new HashDataBroker(value.getBytes()); }
        }
    }
}
