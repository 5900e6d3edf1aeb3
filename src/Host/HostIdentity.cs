namespace Host {
    /// <summary>
    /// The assembly that hosts the licence provider, for the Assembly wrappers.
    /// </summary>
    internal static class HostIdentity {
        internal static object GetHostAssembly() {
            return typeof(Licensing.AppLicenseProvider).Assembly;
        }
    }
}
