/// <summary>
/// A class that contains static internal members, which are incarnations of
/// assembly name and other assembly specific consts.
/// </summary>
internal class AssemblyRef
{
    /// <summary>
    /// Represent assembly resource BaseName
    /// </summary>
    public const string BaseResourceName = "Infragistics.Documents.Core.strings";

    /// <summary>
    /// Represent assembly file name information
    /// </summary>
    public const string AssemblyPrefix = "Infragistics.Web";

    internal const string AssemblyName = "Infragistics.Web.Documents.Core";

    /// <summary>
    /// Represents the AssemblyProduct
    /// </summary>
    internal const string AssemblyProduct = "Infragistics.Web.Documents.Core";

    /// <summary>
    /// Represents the AssemblyDescription base
    /// </summary>
    internal const string AssemblyDescriptionBase = "Infragistics Core class library";

    /// <summary>
    /// Must match the build configuration the assembly is produced with.
    /// </summary>
    internal const string Configuration = "Release";

    // Leave empty if there is no suffix
    internal const string ProductTitleSuffix = "";            // e.g. " (Evaluation)"

    /// <summary>
    /// Initializes class AssemblyRef
    /// </summary>
    public AssemblyRef() { }
}
