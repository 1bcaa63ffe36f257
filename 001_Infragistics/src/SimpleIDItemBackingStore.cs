/*
 * Two ActivityTrackingBackingStore subclasses that override the factory methods for making new
 * instances, passing their own ContextId to each one. SimpleIDItemBackingStore holds just an
 * identifier, reports IsSimpleObj as true, and returns null when asked to build from JSON.
 * TempActivityTrackingBackingStore builds either from JSON or from an identifier, setting
 * Identifier after construction with null JSON.
 */
namespace Infragistics
{
    public class SimpleIDItemBackingStore : ActivityTrackingBackingStore
    {
        public SimpleIDItemBackingStore(string contextId, string identifier)
        :base(contextId, null)
        {
            Identifier = identifier;
        }

        protected override bool IsSimpleObj => true;

        protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json)
        {
            return null;
        }

        protected override ActivityTrackingBackingStore  CreateNewBackingStoreObjectWithId(string identifier)
        {
            return new SimpleIDItemBackingStore(ContextId, identifier);
        }
    }

    public class TempActivityTrackingBackingStore : ActivityTrackingBackingStore
    {
        public TempActivityTrackingBackingStore(string contextId, CPJSONObject json)
            :base(contextId, json)
        {
        }

        protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json)
        {
            return new TempActivityTrackingBackingStore(ContextId, json);
        }

        protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier)
        {
            TempActivityTrackingBackingStore backingStore = new TempActivityTrackingBackingStore(ContextId, null)
            {
                Identifier = identifier
            };
            return backingStore;
        }
    }
}
