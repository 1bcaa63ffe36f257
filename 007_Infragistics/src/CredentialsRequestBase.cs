/*
 * Fixes the action of every derived request to Credentials/, passing the context id, key and
 * callbacks unchanged to the base request class.
 */
namespace Infragistics
{
    public abstract class CredentialsRequestBase : InfragisticsAPIRequestBase
    {
        public CredentialsRequestBase(string contextId,
            string key, RequestSuccessBlock success,
            RequestErrorBlock error) :
            base(contextId, key, success, error)
        { }
        public override string ResolveAction()
        { return "Credentials/"; }
    }
}
