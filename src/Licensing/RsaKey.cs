namespace Licensing {
    using System.Security.Cryptography;

    /// <summary>
    /// An RSA key, loaded with FromXmlString, that checks signatures of data.
    /// </summary>
    internal class RsaKey {
        private readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

        internal void FromXmlString(string xml) {
            rsa.FromXmlString(xml);
        }

        internal bool VerifyData(byte[] data, HashAlgorithm hash, byte[] signature) {
            return rsa.VerifyData(data, hash, signature);
        }
    }
}
