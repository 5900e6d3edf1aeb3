namespace Host {
    using System.ComponentModel;

    /// <summary>
    /// The start-up that the constructors of MessageFactory and FeatureFlagsAttribute run: it
    /// validates the licence through the host, so a refused licence throws LicenseException.
    /// </summary>
    [LicenseProvider(typeof(Licensing.AppLicenseProvider))]
    internal static class AppInitializer {
        internal static void Initialize() {
            LicenseManager.Validate(typeof(AppInitializer));
        }
    }
}
