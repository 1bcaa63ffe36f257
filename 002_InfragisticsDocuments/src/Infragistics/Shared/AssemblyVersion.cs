namespace Infragistics.Shared
{
    internal sealed class AssemblyVersion
    {
        public const string MajorMinor                   = "24.1";

        public const string Build                     = "20241";
        public const string Revision                     = "43";

        /// <summary>
        /// Version and FileVersion are literals, so editing MajorMinor, Build or Revision does not
        /// update them.
        /// </summary>
        public const string Version                     = "24.1.20241.43";

        public const string FileVersion                 = "24.1.20241.43";

        public const string CompanyName                 = "Infragistics Inc.";

        public const string EndCopyrightYear            = "2024";

        public const string SatelliteContractVersion     = "24.1.0.0";
        public const string Configuration = "Release";

        private AssemblyVersion() {}
    }
}
