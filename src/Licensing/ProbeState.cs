namespace Licensing {
    using System.Security.Cryptography;

    /// <summary>
    /// Signs data with an RSA private key, then checks signatures against that key.
    /// </summary>
    internal class ProbeState {
        private readonly RSA rsa = RSA.Create();

        /// <summary>
        /// Takes the PKCS#1 private key and returns its SHA-256 signature of the data.
        /// </summary>
        internal byte[] SignData(byte[] data, byte[] key) {
            rsa.ImportRSAPrivateKey(key, out _);
            return rsa.SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }

        /// <summary>
        /// Checks a signature of the data made with the key taken and the hash named.
        /// </summary>
        internal bool VerifyData(string name, byte[] data, byte[] signature) {
            return rsa.VerifyData(data, signature, new HashAlgorithmName(name), RSASignaturePadding.Pkcs1);
        }
    }
}
