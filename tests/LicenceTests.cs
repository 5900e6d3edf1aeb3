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
        [LicenseProvider(typeof(AppLicenseProvider))]
        private class LicensedComponent : Component {
        }

        [FeatureFlags]
        private class Flagged {
        }

        private static void AssertHardwareKeyShape(string key) {
            Assert.StartsWith(StringTable.Dfw70ymom(1202), key);
            Assert.EndsWith(StringTable.Dfw70ymom(1208), key);
            int[] places = { 9, 14, 19, 24 };
            int[] ids = { 1214, 1220, 1226, 1232 };
            for (int i = 0; i < places.Length; i++) Assert.Equal(StringTable.Dfw70ymom(ids[i]), key.Substring(places[i], 4));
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
            AssertHardwareKeyShape(hardwareKey);
            string licenseKey = AppLicenseProvider.BuildLicenseKey();
            Assert.StartsWith(StringTable.Dfw70ymom(1074), licenseKey);
            Assert.EndsWith(StringTable.Dfw70ymom(1080), licenseKey);
            int[] places = { 9, 14, 19, 24 };
            int[] ids = { 1086, 1092, 1098, 1104 };
            for (int i = 0; i < places.Length; i++) Assert.Equal(StringTable.Dfw70ymom(ids[i]), licenseKey.Substring(places[i], 4));
            Assert.NotEqual(hardwareKey, licenseKey);
        }

        [Fact]
        public void CreateLicenseKeyHasTheHardwareKeyShape() {
            AssertHardwareKeyShape(Utilities.MessageFactory.CreateLicenseKey(true, true, true, true, true, true));
        }

        [Fact]
        public void NativeCallsFallBackWhenTheyFail() {
            Assert.Equal("", AppLicenseProvider.TryReadNativeString(Path.GetTempPath(), "licence"));
            Assert.Equal(0u, AppLicenseProvider.TryNativeHash(Path.GetTempPath(), "device", "data"));
        }

        [Fact]
        public void ReadAllBytesReadsTheWholeFile() {
            string path = Path.GetTempFileName();
            byte[] data = new byte[100000];
            new Random(7).NextBytes(data);
            File.WriteAllBytes(path, data);
            Assert.Equal(data, AppLicenseProvider.ReadAllBytes(path));
            File.Delete(path);
        }
    }
}
