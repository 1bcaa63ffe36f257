/*
 * Abstract base for a cloud organization that exposes an identifier and a name, and can be built
 * from JSON passed to BackingStoreObjectBase.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Infragistics
{
    public abstract class CloudOrganization : BackingStoreObjectBase
    {
        public abstract string Identifier{ get; }
        public abstract string Name{ get; }

        public CloudOrganization()
        {
        }

        public CloudOrganization(CPJSONObject json) : base(json)
        {
        }
    }
}
