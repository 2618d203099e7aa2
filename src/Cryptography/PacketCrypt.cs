namespace Cryptography
{
    /// <summary>
    /// The game server link's header cipher, keyed with the SRP session key. Each direction keeps
    /// its own running state, so the n-th header sent is decrypted with the n-th state received.
    /// </summary>
    public class PacketCrypt
    {
        private readonly byte[] m_key;
        private int m_sendIndex;
        private byte m_sendPrev;
        private int m_recvIndex;
        private byte m_recvPrev;

        public PacketCrypt(byte[] sessionKey)
        {
            m_key = (sessionKey == null || sessionKey.Length == 0) ? new byte[] { 0 } : (byte[])sessionKey.Clone();
        }

        public void Encrypt(byte[] data, int offset, int length)
        {
            for (int i = offset; i < offset + length; i++)
            {
                m_sendIndex %= m_key.Length;
                byte x = (byte)((data[i] ^ m_key[m_sendIndex]) + m_sendPrev);
                m_sendIndex++;
                data[i] = m_sendPrev = x;
            }
        }

        public void Decrypt(byte[] data, int offset, int length)
        {
            for (int i = offset; i < offset + length; i++)
            {
                m_recvIndex %= m_key.Length;
                byte x = (byte)((data[i] - m_recvPrev) ^ m_key[m_recvIndex]);
                m_recvIndex++;
                m_recvPrev = data[i];
                data[i] = x;
            }
        }
    }
}
