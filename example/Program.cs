/*
 * Console driver for the licence provider. It expects a file path and six true-or-false flags. It
 * asks LicenseManager whether LicensedComponent is licensed, then validates it and prints either
 * the granted key or the exception's type and message. After that it prints the keys that
 * AppLicenseProvider and MessageFactory build, and the byte count of the file.
 */
namespace Example {
    using System;
    using System.ComponentModel;
    using Licensing;

    /// <summary>
    /// The host's part: a component that asks the licence provider for its licence.
    /// </summary>
    [LicenseProvider(typeof(AppLicenseProvider))]
    internal class LicensedComponent : Component {
    }

    internal static class Program {
        private static int Main(string[] args) {
            // With any count other than seven, e.g. a missing flag, it exits with 2 before any
            // licence call.
            if (args.Length != 7) {
                Console.WriteLine("usage: Example FILE FLAG1 FLAG2 FLAG3 FLAG4 FLAG5 FLAG6 (flags: true or false)");
                return 2;
            }
            Console.WriteLine("IsValid: " + LicenseManager.IsValid(typeof(LicensedComponent)));
            try {
                // Validate throws LicenseException when the provider refuses, so the catch below
                // reports the refusal and the run goes on.
                License license = LicenseManager.Validate(typeof(LicensedComponent), new LicensedComponent());
                Console.WriteLine("Validate: licence granted, key " + license.LicenseKey);
            } catch (LicenseException e) {
                Console.WriteLine("Validate: " + e.GetType().Name + ": " + e.Message);
            }
            Console.WriteLine("BuildHardwareKey: " + AppLicenseProvider.BuildHardwareKey());
            Console.WriteLine("GetLicenseKey: " + AppLicenseProvider.GetLicenseKey());
            // The range skips the file path. bool.Parse accepts only true or false in any case,
            // and throws FormatException on other text.
            bool[] flags = Array.ConvertAll(args[1..], bool.Parse);
            Console.WriteLine("CreateLicenseKey: " + Utilities.MessageFactory.CreateLicenseKey(flags[0], flags[1], flags[2], flags[3], flags[4], flags[5]));
            Console.WriteLine("ReadAllBytes: " + AppLicenseProvider.ReadAllBytes(args[0]).Length + " bytes");
            return 0;
        }
    }
}
