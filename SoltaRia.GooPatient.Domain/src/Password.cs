using System;
using System.Linq;
using System.Security.Cryptography;

namespace SoltaRia.GooPatient.Domain
{
    /// <summary>
    /// A profile password kept as a salted key derivation (PBKDF2), never as plain text.
    /// </summary>
    public class Password
    {
        private const int SaltSize = 16;
        private const int HashSize = 32;
        private const int Iterations = 10000;

        /// <summary>
        /// Makes a new random salt and the hash of plain with it.
        /// </summary>
        public Password(char[] plain)
        {
            var salt = new byte[SaltSize];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            Salt = Convert.ToBase64String(salt);
            Hash = Convert.ToBase64String(Derive(plain, salt));
        }

        /// <summary>
        /// A stored salt and hash, to verify a typed password against.
        /// </summary>
        public Password(string salt, string hash)
        {
            Salt = salt;
            Hash = hash;
        }

        public string Salt { get; private set; }

        public string Hash { get; private set; }

        /// <summary>
        /// True when plain derives the stored hash with the stored salt.
        /// </summary>
        public bool Verify(char[] plain)
        {
            byte[] salt, hash;
            try
            {
                salt = Convert.FromBase64String(Salt ?? string.Empty);
                hash = Convert.FromBase64String(Hash ?? string.Empty);
            }
            catch (FormatException)
            {
                return false;
            }
            return salt.Length == SaltSize && hash.Length == HashSize && Derive(plain, salt).SequenceEqual(hash);
        }

        private static byte[] Derive(char[] plain, byte[] salt)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(new string(plain), salt, Iterations))
            {
                return pbkdf2.GetBytes(HashSize);
            }
        }
    }
}
