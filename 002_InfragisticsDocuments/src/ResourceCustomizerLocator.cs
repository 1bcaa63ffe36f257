#region Namespaces

using Infragistics.Documents.Core;

#endregion //Namespaces

/// <summary>
/// Provides access to the resource customizer.
/// </summary>
internal static class ResourceCustomizerLocator
{
    #region Fields

    /// <summary>
    /// Created once per AppDomain. SR consults it before any resource lookup.
    /// </summary>
    internal static readonly DocumentsCoreResourceCustomizer Customizer = new DocumentsCoreResourceCustomizer();

    #endregion //Fields
}
