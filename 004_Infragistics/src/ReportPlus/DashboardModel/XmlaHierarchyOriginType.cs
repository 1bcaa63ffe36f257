namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Values of <see cref="XmlaHierarchy.Origin"/> (the XML/A HIERARCHY_ORIGIN bit mask). Bit 1
    /// marks a user-defined hierarchy, one that owns levels.
    /// </summary>
    public static class XmlaHierarchyOriginType
    {
        public const int Account = 1;
    }
}
