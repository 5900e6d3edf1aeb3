namespace UXKH2KLc5VcosmhwTy {
    /// <summary>
    /// The assembly that hosts the licence provider, for the Assembly wrappers.
    /// </summary>
    internal static class HostIdentity {
        internal static object WRNhda9Zf() {
            return typeof(Licensing.AppLicenseProvider).Assembly;
        }
    }
}
