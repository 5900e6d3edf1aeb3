namespace Licensing {
    using System.Security.Cryptography;

    /// <summary>
    /// Takes data, then checks its SHA-256 checksum against the one expected.
    /// </summary>
    internal class ChecksumVerifier {
        private byte[] checksum;

        internal bool ComputeChecksum(byte[] data) {
            checksum = SHA256.HashData(data);
            return true;
        }

        internal bool VerifyChecksum(byte[] signature) {
            return CryptographicOperations.FixedTimeEquals(checksum, signature);
        }
    }
}
