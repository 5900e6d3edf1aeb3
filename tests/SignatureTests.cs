/*
 * Checks the signature and checksum wrappers on AppLicenseProvider. Each test signs or hashes the
 * same data and expects it to verify, then expects a one-bit change to fail. A last test checks
 * that the host identity names the provider's own assembly.
 */
namespace Licensing.Tests {
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using Xunit;

    public class SignatureTests {
        private static readonly byte[] Data = Encoding.UTF8.GetBytes("licence data");

        /// <summary>
        /// Clones before flipping the lowest bit of the first byte, so the shared Data stays
        /// unchanged. For example, 0x41 becomes 0x40.
        /// </summary>
        private static byte[] Changed(byte[] bytes) {
            byte[] copy = (byte[])bytes.Clone();
            copy[0] ^= 1;
            return copy;
        }

        [Fact]
        public void RsaKeyChecksTheSignatureOfTheData() {
            using (RSA rsa = RSA.Create(1024)) {
                byte[] signature = rsa.SignData(Data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                // ToXmlString(false) exports only the public key, which is enough to verify the
                // signature.
                RsaKey key = AppLicenseProvider.LoadRsaKey(rsa.ToXmlString(false));
                Assert.True(key.VerifyData(Data, SHA256.Create(), signature));
                Assert.False(key.VerifyData(Data, SHA256.Create(), Changed(signature)));
            }
        }

        [Fact]
        public void ProbeStateSignsAndVerifies() {
            using (RSA rsa = RSA.Create(1024)) {
                ProbeState probe = new ProbeState();
                // The probe imports the private key and keeps it, so the later VerifyData calls on
                // the same probe check against that key.
                object signature = AppLicenseProvider.ComputeSignature(probe, Data, rsa.ExportRSAPrivateKey());
                Assert.True(rsa.VerifyData(Data, (byte[])signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
                Assert.True(AppLicenseProvider.VerifySignatureData(probe, "SHA256", Data, signature));
                Assert.False(AppLicenseProvider.VerifySignatureData(probe, "SHA256", Changed(Data), signature));
            }
        }

        [Fact]
        public void ChecksumVerifierMatchesTheDataTaken() {
            ChecksumVerifier verifier = new ChecksumVerifier();
            Assert.True(AppLicenseProvider.ComputeChecksum(verifier, Data));
            // The verifier compares against the hash stored by ComputeChecksum, so only the hash
            // of the same bytes matches.
            Assert.True(AppLicenseProvider.VerifyChecksum(verifier, SHA256.HashData(Data)));
            Assert.False(AppLicenseProvider.VerifyChecksum(verifier, SHA256.HashData(Changed(Data))));
        }

        [Fact]
        public void HostIdentityFeedsTheAssemblyWrappers() {
            // The wrapper returns object, so it is cast and compared by full name with the
            // provider's assembly.
            AssemblyName name = (AssemblyName)AppLicenseProvider.GetAssemblyName(AppLicenseProvider.GetHostIdentity());
            Assert.Equal(typeof(AppLicenseProvider).Assembly.GetName().FullName, name.FullName);
        }
    }
}
