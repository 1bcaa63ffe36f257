/*
 * Column that exposes a hierarchy name.
 */
using Newtonsoft.Json;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IHierarchyColumn {
        string HierarchyName { get; }
    }
}
