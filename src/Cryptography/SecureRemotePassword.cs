/*
 * Runs the client side of an SRP-6/6a password exchange over a fixed modulus and generator 7,
 * hashing with SHA-256. Each instance draws its secret ephemeral value a when it is created. The
 * public value A, the credentials hash x and the raw session key S are computed on first read and
 * then cached. The caller sets Salt, Credentials and the server's PublicEphemeralValueB, then
 * reads PublicEphemeralValueA and ClientSessionKeyProof_M to send. When the server's proof arrives
 * in ServerProof, ServerProofValid compares it with H(A, M, S). All hashing goes through Hash,
 * which uses the one shared static hash instance.
 */
using System;

using System.Security.Cryptography;
using System.Text;
namespace Cryptography
{
    [Serializable]
    public class SecureRemotePassword
    {
        
        [Serializable]     
        public class SRPParameters
        {
            /// <summary>
            /// The version only changes Multiplier: SRP6 uses the constant 3 and SRP6a hashes the
            /// modulus and generator.
            /// </summary>
            public enum SRPVersion
            {
                SRP6 = 0x00,
                SRP6a = 0x01
            }

            /// <summary>
            /// Length in bytes of the random secret made by the parameterless RandomNumber, so a is
            /// 256 bits.
            /// </summary>
            public const uint KeyLength = 0x20;

            /// <summary>
            /// Static and shared by every instance, so each exchange draws from the same generator.
            /// </summary>
            public static RandomNumberGenerator RandomGenerator = new RNGCryptoServiceProvider();
            [NonSerialized]
            public static readonly HashAlgorithm Hash = new SHA256Managed();
            private static readonly BigInteger s_generator = new BigInteger(7L);
            private static readonly BigInteger s_modulus = new BigInteger( "894B645E89E1535BBDAD5B8B290650530801B18EBFBF5E8FAB3C82872A3E9BB7", 16);

            /// <summary>
            /// Defaults to SRP6, so Multiplier returns 3 unless a caller switches to SRP6a.
            /// </summary>
            public SRPVersion AlgorithmVersion = SRPVersion.SRP6;
            /// <summary>
            /// Read only by the three-argument constructor, which upper-cases the username when
            /// this is false.
            /// </summary>
            public bool CaseSensitive = false;

            public BigInteger Modulus
            {
                get { return s_modulus; }
            }

            public BigInteger Generator
            {
                get { return s_generator; }
            }

            /// <summary>
            /// Returns a fresh parameter object on each read, so changing its version or case flag
            /// never affects other instances.
            /// </summary>
            public static SRPParameters Defaults
            {
                get
                {
                    return new SRPParameters();
                }
            }
        }

        private BigInteger m_credentialsHash;
        private BigInteger m_sessionKey;
        private BigInteger m_publicEphemeralValueA;
        /// <summary>
        /// Drawn once per instance from RandomNumber, so each SecureRemotePassword object uses a
        /// new a and needs a new object for each exchange.
        /// </summary>
        private readonly BigInteger m_secretEphemeralValueA = RandomNumber();

        private SRPParameters m_srpParams = SRPParameters.Defaults;

        // constructors
        public SecureRemotePassword(SRPParameters parameters)
        {
            m_srpParams = parameters;
        }


        public SecureRemotePassword() : this(SRPParameters.Defaults) { }

        public SecureRemotePassword(string username, string credentials, SRPParameters parameters)
        {
            // Only this constructor folds case; a value assigned later through the Username setter
            // is stored as given.
            if (!parameters.CaseSensitive)
            {
                username = username.ToUpper();
            }
            m_srpParams = parameters;
            Username = username;
            Credentials = credentials;
            ServerProofValid = false;
        }

        public SecureRemotePassword(string username, string credentials) : this(username, credentials, SRPParameters.Defaults) { }

        public SRPParameters Parameters
        {
            get
            {
                return m_srpParams;
            }
            set
            {
                m_srpParams = value;
            }
        }


        public string Username
        {
            get;
            set;
        }

        /// <summary>
        /// M = H(A, B, S) takes the raw session key, not the hashed SessionKey; reading it forces A
        /// and S to be computed, so Salt, Credentials and B must already be set.
        /// </summary>
        public BigInteger ClientSessionKeyProof_M
        {
            get
            {
                return Hash(PublicEphemeralValueA, PublicEphemeralValueB, SessionKeyRaw);
            }
         }

        /// <summary>
        /// Expected server proof H(A, M, S), derived from the client's own values so it can be
        /// checked against what the server sends.
        /// </summary>
        public BigInteger ServerSessionKeyProof_H
        {
            get
            {
				return Hash(PublicEphemeralValueA, ClientSessionKeyProof_M, SessionKeyRaw);
            }
        }

        public static BigInteger RandomNumber()
        {
            return RandomNumber(SRPParameters.KeyLength);
        }

        public BigInteger Modulus
        {
            get
            {
                return Parameters.Modulus;
            }
        }

        public BigInteger Generator
        {
            get
            {
                return Parameters.Generator;
            }
        }

        public BigInteger Multiplier
        {
            get
            {
                if (Parameters.AlgorithmVersion == SRPParameters.SRPVersion.SRP6)
                {
                    return (BigInteger)3;
                }

                // With SRP6a the multiplier is k = H(N, g), hashed in that order.
                return Hash(Modulus, Generator);
            }
        }

        public string Credentials
        {
            get;
            set;
        }

        public BigInteger Salt
        {
            get;
            set;
        }

        public BigInteger ServerProof
        {
            get;
            set;
        }

        /// <summary>
        /// Cached on first read as x = H(Salt, Credentials); Salt and Credentials must be set
        /// before anything reads x, directly or through SessionKeyRaw.
        /// </summary>
        public BigInteger CredentialsHash
        {
            get
            {
				if (m_credentialsHash == null)
                {
                    m_credentialsHash = Hash(Salt, Credentials);
                }

                return m_credentialsHash;
            }
        }

        public BigInteger PublicEphemeralValueA
        {
            get
            {
                if (m_publicEphemeralValueA == null)
                {
                    // A = g^a mod N; a stays secret and only A is sent.
                    m_publicEphemeralValueA = Generator.modPow(m_secretEphemeralValueA, Modulus);
                }

                return m_publicEphemeralValueA;
            }
        }

        public BigInteger PublicEphemeralValueB
        {
            get;
            set;
        }

        public BigInteger ScramblingParameter
        {
            get
            {
                // u = H(A, B); it is recomputed on each read rather than cached.
                return Hash(PublicEphemeralValueA, PublicEphemeralValueB);
            }
        }

        public BigInteger SessionKeyRaw
        {
            get
            {
                if (m_sessionKey == null)
                {
                    // B mod N must not be zero
                    BigInteger publicBModN = PublicEphemeralValueB % Modulus;
                    // Rejects any B that is a multiple of N, since that would make the shared
                    // secret depend only on the client's own values.
                    if (publicBModN.Equals(new BigInteger(0L)))
                    {
                        throw new CryptographicException("Invalid public ephemeral value B");
                    }

                    // u = H(A, B)
                    // <premaster secret> = (B - kg^x) ^ (a + ux)
                    BigInteger preMasterSecret = PublicEphemeralValueB - Multiplier * Generator.modPow(CredentialsHash, Modulus);
                    // The exponent is a + u*x, so both the client's secret a and the password hash
                    // x feed S.
                    preMasterSecret = preMasterSecret.modPow(m_secretEphemeralValueA + (ScramblingParameter * CredentialsHash), Modulus);
                    // Adds N until the result is no longer negative, so S ends in [0, N); for
                    // example -5 with N = 23 becomes 18.
                    while (preMasterSecret < 0) {
                        preMasterSecret += Modulus;
                    }
                    m_sessionKey = preMasterSecret;
                }
                return m_sessionKey;
            }
        }

        public BigInteger SessionKey
        {
            get
            {
                // SessionKey is H(bytes of S), a fixed-length 256-bit key, while the proofs above
                // hash S itself.
                byte [] raw = SessionKeyRaw.getBytes();
				return Hash(raw);
            }
        }

        // utilities

        public BigInteger Hash(params HashUtilities.HashDataBroker [] brokers)
        {
            // Hands each broker to the shared SHA-256 instance in argument order and reads the
            // digest back as a BigInteger, so argument order changes the result.
            return HashUtilities.HashToBigInteger(SRPParameters.Hash, brokers);
        }

        public static BigInteger RandomNumber(uint size)
        {
            byte [] bytes = new byte[size];
            SRPParameters.RandomGenerator.GetBytes(bytes);

            // Forces the first byte to be nonzero, so the byte array never begins with a zero
            // byte.
            if (bytes[0] == 0x00)
            {
                bytes[0] = 0x01;
            }

            return new BigInteger(bytes);
        }

        public bool ServerProofValid
        {
            get
            {
                // SRP uses this comparison
                return ServerProof == ServerSessionKeyProof_H;
            }
            set
            {
            }
        }
    }
}
