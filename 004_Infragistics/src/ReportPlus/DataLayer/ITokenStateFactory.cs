namespace Infragistics.ReportPlus.DataLayer
{
    using Api;

    /// <summary>
    /// Factory method to create a token state from an access token
    /// </summary>
    public interface ITokenStateFactory
    {
        /// <summary>
        /// Returns a cloud provider-specific token state from requestContext object
        /// </summary>
        /// <param name="requestContext">Request context with an access token string</param>
        /// <returns>An object representing an internal provider opaque token state object</returns>
        TokenState TokenState(IDataLayerRequestContext requestContext);
    }
}
