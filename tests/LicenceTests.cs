/*
 * Drives the licence check and the key builders through their entry points. The tests expect the
 * licence to be refused, so start-up code that validates throws. They also check that built keys
 * carry table text at fixed places, that native calls fall back to empty results, and that a file
 * reads back whole.
 */
namespace Licensing.Tests {
    using System;
    using System.ComponentModel;
    using System.IO;
    using Annotations;
    using StringDecoder;
    using Xunit;

    /// <summary>
    /// The licence check and the key builders share static state, so their tests run in one class.
    /// </summary>
    public class LicenceTests {
        /// <summary>
        /// Its provider is the one under test, so IsValid and Validate reach AppLicenseProvider.
        /// </summary>
        [LicenseProvider(typeof(AppLicenseProvider))]
        private class LicensedComponent : Component {
        }

        /// <summary>
        /// Reading this attribute runs its constructor, which validates the licence, so
        /// GetCustomAttributes throws when the licence is refused.
        /// </summary>
        [FeatureFlags]
        private class Flagged {
        }

        /// <summary>
        /// The key opens and closes with the table strings given, and the four inserts stand at
        /// 9, 14, 19 and 24.
        /// </summary>
        private static void AssertKeyShape(string key, int prefix, int suffix, params int[] inserts) {
            Assert.StartsWith(StringTable.Dfw70ymom(prefix), key);
            Assert.EndsWith(StringTable.Dfw70ymom(suffix), key);
            int[] places = { 9, 14, 19, 24 };
            for (int i = 0; i < places.Length; i++) {
                string insert = StringTable.Dfw70ymom(inserts[i]);
                // Worked case: inserts[0] is 1214, and Dfw70ymom gives "1214", so key characters 9
                // to 12 must be "1214". A key too short makes Substring throw and fails the test.
                Assert.Equal(insert, key.Substring(places[i], insert.Length));
            }
        }

        [Fact]
        public void HostRefusesTheLicenceOnThisMachine() {
            Assert.False(LicenseManager.IsValid(typeof(LicensedComponent)));
            Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(LicensedComponent), new LicensedComponent()));
        }

        [Fact]
        public void StartUpThrowsWithoutALicence() {
            Assert.Throws<LicenseException>(() => new Utilities.MessageFactory());
            Assert.Throws<LicenseException>(() => typeof(Flagged).GetCustomAttributes(false));
        }

        [Fact]
        public void KeysCarryTheirSeparatorsAndDiffer() {
            string hardwareKey = AppLicenseProvider.BuildHardwareKey();
            AssertKeyShape(hardwareKey, 1202, 1208, 1214, 1220, 1226, 1232);
            string licenseKey = AppLicenseProvider.BuildLicenseKey();
            AssertKeyShape(licenseKey, 1074, 1080, 1086, 1092, 1098, 1104);
            // The two builders use different table ids, and their results must not be equal.
            Assert.NotEqual(hardwareKey, licenseKey);
        }

        [Fact]
        public void CreateLicenseKeyHasTheHardwareKeyShape() {
            // With every flag true, the result must match the hardware key's ids, 1202 to 1232.
            AssertKeyShape(Utilities.MessageFactory.CreateLicenseKey(true, true, true, true, true, true), 1202, 1208, 1214, 1220, 1226, 1232);
        }

        [Fact]
        public void NativeCallsFallBackWhenTheyFail() {
            // With the temp directory as the first argument, the read must give the empty string
            // and the write must give zero.
            Assert.Equal("", AppLicenseProvider.TryReadNativeString(Path.GetTempPath(), "licence"));
            Assert.Equal(0u, AppLicenseProvider.TryWriteNativeString(Path.GetTempPath(), "device", "data"));
        }

        [Fact]
        public void ReadAllBytesReadsTheWholeFile() {
            string path = Path.GetTempFileName();
            // The seeded Random(7) makes the 100000 bytes the same on each run, so a failure can
            // be repeated.
            byte[] data = new byte[100000];
            new Random(7).NextBytes(data);
            File.WriteAllBytes(path, data);
            Assert.Equal(data, AppLicenseProvider.ReadAllBytes(path));
            File.Delete(path);
        }
    }
}
