/*
 * Represents a Microsoft organization whose Identifier and Name are read on each access through
 * the inherited ResolveStringForKey, using the keys "id" and "displayName".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Infragistics
{
    public class MicrosoftOrganization : CloudOrganization
    {

        public MicrosoftOrganization()
        {
        }

        public MicrosoftOrganization(CPJSONObject json) : base(json)
        {
        }

        public override string Identifier
        {
            get
            {
                return(ResolveStringForKey("id"));
            }
        }

        public override string Name
        {
        get
        {
            return(ResolveStringForKey("displayName"));
        }
    }
    }
}
