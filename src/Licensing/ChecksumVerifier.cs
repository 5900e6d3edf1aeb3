namespace Licensing {
    using System.Security.Cryptography;

    /// <summary>
    /// Takes data, then checks its SHA-256 checksum against the one expected.
    /// </summary>
    internal class ChecksumVerifier {
        private byte[] checksum;

        internal bool Dfw70ymom(byte[] data) {
            checksum = SHA256.HashData(data);
            return true;
        }

        internal bool QKsjH7QWv(byte[] signature) {
            return CryptographicOperations.FixedTimeEquals(checksum, signature);
        }
    }
}
