/*
 * Adds read-only access to two collected dictionaries and the last container to the JSON push
 * event handler.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
    public interface JSONPushEventHandlerWithInfo : JsonPushEventHandler
    {
        CPDictionary CollectedInfo { get;  }
        CPDictionary CollectedInfo2 { get; }
        object LastContainer { get; }
    }
}
