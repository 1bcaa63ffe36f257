/*
 * Holds the assembly's version parts and build metadata as compile-time constants; Version repeats
 * MajorMinor, Build and Revision joined by dots, and must be edited along with them.
 */
namespace Infragistics;

public static class AssemblyVersion
{
    public const string MajorMinor = "16.1";
    public const string Build = "0";
    public const string Revision = "9000";
    public const string Version = "16.1.0.9000";
    public const string EndCopyrightYear = "2021";
    public const string CompanyName = "Infragistics Inc.";
    public const string Configuration = "Release";
}
