/*
 * Represents a Google organization by its hosted domain, which serves as both Identifier and Name.
 * Both are fixed at construction and never read from JSON.
 */
namespace Infragistics
{
    public class GoogleOrganization : CloudOrganization
    {
        private string _identifier;
        private string _name;

        public GoogleOrganization(string hostedDomain)
        {
            _identifier = hostedDomain;
            _name = hostedDomain;
        }

        public override string Identifier
        {
            get
            {
                return(_identifier);
            }
        }

        public override string Name
        {
            get
            {
                return(_name);
            }
        }
    }
}
