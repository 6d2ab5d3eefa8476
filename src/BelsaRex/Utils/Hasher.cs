/*
 * Computes a digest of a file's contents with one of four algorithms and stores it in Hashed. Each
 * call returns the same instance, so it can be chained straight into ToString, which renders the
 * bytes as lowercase hex.
 */
using System.IO;
using System.Security.Cryptography;

namespace BelsaRex.Utils
{
    public class Hasher
    {
        public byte[] Hashed { get; set; }

        public Hasher HashToSha256(string pathFileToHash)
        {
            using (SHA256 sha256 = SHA256.Create())
            using (var stream = File.OpenRead(pathFileToHash))
            {
                Hashed = sha256.ComputeHash(stream);
            }
            return this;
        }

        public Hasher HashToSha512(string pathFileToHash)
        {
            using (SHA512 sha512 = SHA512.Create())
            using (var stream = File.OpenRead(pathFileToHash))
            {
                Hashed = sha512.ComputeHash(stream);
            }
            return this;
        }

        /// <summary>
        /// Uses SHA-1, which gives a 20-byte digest, so ToString returns 40 hex characters.
        /// </summary>
        public Hasher HashToSha128(string pathFileToHash)
        {
            using (SHA1 sha1 = SHA1.Create())
            using (var stream = File.OpenRead(pathFileToHash))
            {
                Hashed = sha1.ComputeHash(stream);
            }
            return this;
        }

        public Hasher HashToMD5(string pathFileToHash)
        {
            using (MD5 md5 = MD5.Create())
            using (var stream = File.OpenRead(pathFileToHash))
            {
                Hashed = md5.ComputeHash(stream);
            }
            return this;
        }
        /// <summary>
        /// Each byte becomes two lowercase hex digits, e.g. 0x0A gives "0a". A HashTo call must run
        /// first, because enumerating a null Hashed throws.
        /// </summary>
        public override string ToString()
        {
            string hashedfile = "";
            foreach (var item in Hashed)
                hashedfile += item.ToString("x2");
            return hashedfile;
        }

    }
}
