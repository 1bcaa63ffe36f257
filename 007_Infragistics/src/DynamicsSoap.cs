using System;

namespace Infragistics;

/// <summary>
/// Base for requests to the Organization.svc endpoint. They reuse the tokens from
/// DynamicsSoapAuthorization in each envelope.
/// </summary>
public abstract class DynamicsSoapRequestBase : SessionRequestBase
{
    protected DynamicsSoapAuthorization _authorization;
    protected String _baseURL;


    /**
     * Abstract Base class for Dynamics Soap Requests with a user specified key
     *
     *  @param key  A user defind key, so that the request can be identified upon return
     *  @param authorization, an instance of the DynamnicsSoapAuthorizaiton class
     *  @param baseURL, The url for the organization
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DynamicsSoapRequestBase(String key, DynamicsSoapAuthorization authorization, String baseURL, RequestSuccessBlock success, RequestErrorBlock error)
    : base( key,success,error)
    {
        // Adds a trailing "/" if missing, so the action "XRMServices/2011/Organization.svc" joins
        // directly onto the base URL.
        String correctedBaseURL;
        if (NativeStringUtility.EndsWith(baseURL, "/"))
        {correctedBaseURL = baseURL;}
        else
        {
            CPDictionary customVarsForSub1 = new CPDictionary();
            customVarsForSub1["{0:s}"] = baseURL;
            correctedBaseURL = NativeStringUtility.Format("{0:s}/", customVarsForSub1);
        }
        _authorization = authorization;
        _baseURL = correctedBaseURL;
        ExecuteCallbacksOnMainThread = false;
    }

    /**
     * Override to supply an authorization header value
     *
     * @returns The authorization header string
     */
    public override String ResolveAuthorization()
    {
        // Assumes _authorization is not null, since it is dereferenced with no check.
        string bearer = _authorization.AuthorizationBearer;

        // With no bearer value set, no authorization header is supplied.
        if (null == bearer)
        {return null;}
        
        CPDictionary customVarsForSub1 = new CPDictionary();
        customVarsForSub1["{0:s}"] = bearer;
        // The header value is "Basic " plus the stored value. The authorization request builds
        // that value as base64 of "username:password".
        return NativeStringUtility.Format("Basic {0:s}", customVarsForSub1);
    }

    public override String ResolveBaseURL()
    {return _baseURL;}

    /**
     * @returns The request action
     */
    public override String ResolveAction()
    {return "XRMServices/2011/Organization.svc";}

    /**
     * @returns The request HTTP method
     */
    public override SessionHTTPMethod ResolveHTTPMethod()
    {return SessionHTTPMethod.POST;}

    /**
     * @returns The request content type
     */
    public override SessionContentType ResolveContentType()
    {return SessionContentType.SoapXML;}

    /**
     * @returns The request response type
     */
    public override SessionResponseType ResolveResponseType()
    {return SessionResponseType.XML;}



    public override Object ProcessStringResponse(String response)
    {
        return response;
    }

    public override Object ProcessXMLResponse(NativeXmlProxy response)
    {
        return response;
    }

    /**
     *
     * @param error The error that caused this method call
     */
    public override void Error(CloudError error)
    {
        base.Error(error);
    }
}

/**
 * Authorization Request
 */
public class DynamicsSoapAuthorizationRequest : SessionRequestBase
{
    /// <summary>
    /// The organization URL goes into the sign-in envelope, while the request itself is always
    /// posted to the fixed login endpoint in _crmBase.
    /// </summary>
    private String _crmBaseOriginal;
    private String _crmBase;
    private String _username;
    private String _password;

    /**
     * Authorization request with a user specified key
     *
     *  @param key  A user defind key, so that the request can be identified upon return
     *  @param baseURL, The url for the organization
     *  @param username, the username
     *  @param password, the password
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DynamicsSoapAuthorizationRequest(String key, String baseURL, String username, String password, RequestSuccessBlock success, RequestErrorBlock error)
    : base( key, success,error)
    {
        _crmBaseOriginal = baseURL;
        _crmBase = "https://login.microsoftonline.com/RST2.srf/";
        _username = username;
        _password = password;
        ExecuteCallbacksOnMainThread = false;
    }



    /**
     * Reads the tokens from the response
     *
     *  @param response - the XML response
     *  @returns a DynamicsSoapAuthorization instance, or null if a value is missing
     */
    public override Object ProcessXMLResponse(NativeXmlProxy response)
    {
        DynamicsSoapAuthorization auth = new DynamicsSoapAuthorization();

        // The response must hold exactly two CipherValue elements. They become Token0 and Token1,
        // in document order.
        CPList cipherValues = response.FindElementTextByName("CipherValue");
        if (cipherValues.Count != 2)
        {return null;}
        auth.Token0 = (String)cipherValues[0];
        auth.Token1 = (String)cipherValues[1];

        CPList keyIdentifier = response.FindElementTextByName("wsse:KeyIdentifier");
        // Each remaining element is required, and only the first match is used. Any missing
        // element makes the whole result null.
        if (keyIdentifier.Count == 0)
        {return null;}
        auth.KeyIdentifier = (String)keyIdentifier[0];

        CPList created = response.FindElementTextByName("wsu:Created");
        if (created.Count == 0)
        {return null;}
        auth.Created = (String)created[0];

        CPList expires = response.FindElementTextByName("wsu:Expires");
        if (expires.Count == 0)
        {return null;}
        auth.Expire = (String)expires[0];

        CPDictionary customVarsForSub1 = new CPDictionary();
        customVarsForSub1["{0:s}"] = _username;
        customVarsForSub1["{1:s}"] = _password;
        // For example, user "a" and password "b" give "a:b", which is then base64-encoded into
        // AuthorizationBearer.
        String authString = NativeStringUtility.Format("{0:s}:{1:s}", customVarsForSub1);
        auth.AuthorizationBearer = (NativeRequestUtility.Utility()).Base64Encode(authString);

        return auth;
    }

    public override String  ResolveAction()
    {return "";}

    public override String ResolveBaseURL()
    {return _crmBase;}

    /**
     * @returns The request HTTP method
     */
    public override SessionHTTPMethod ResolveHTTPMethod()
    {return SessionHTTPMethod.POST;}

    /**
     * @returns The request content type
     */
    public override SessionContentType ResolveContentType()
    {return SessionContentType.XML;}

    public override String ResolvePostContent()
    {return DynamicsSoapBodies.GetAuthorizationEnvelope(_crmBaseOriginal, _username, _password);}

    /**
     * @returns The request response type
     */
    public override SessionResponseType ResolveResponseType()
    {return SessionResponseType.XML;}

    /**
     *
     * @param error The error that caused this method call
     */
    public override void Error(CloudError error)
    {
        base.Error(error);
    }
}

/**
 * Dynamics Fetch Request
 */
public class DynamicsSoapFetchRequest : DynamicsSoapRequestBase
{
    /**
     * The query xml to fetch
     */
    public String QueryXml { get; set; }

    /**
     * Set to true to force RetrieveMultiple to use QueryExpression
     */
    public bool UseQueryExpression { get; set; }


    /**
     * Fetch request with a user specified key
     *
     *  @param key  A user defind key, so that the request can be identified upon return
     *  @param authorization, an instance of the DynamnicsSoapAuthorizaiton class
     *  @param baseURL, The url for the organization
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DynamicsSoapFetchRequest(String key, DynamicsSoapAuthorization authorization, String baseURL, RequestSuccessBlock success, RequestErrorBlock error)
    : base(key, authorization, baseURL, success, error)
    {

    }

    /**
     * @returns The request posted content
     */
    public override String ResolvePostContent()
    {
        String result = "";

        result += "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:a=\"http://www.w3.org/2005/08/addressing\" xmlns:u=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\" xmlns:wsse=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd\">";
        // The action name passed to the header must match the body operation, which here is
        // RetrieveMultiple.
        result += DynamicsSoapBodies.GetAuthorizationHeader(_baseURL, _authorization.KeyIdentifier, _authorization.Token0, _authorization.Token1, "RetrieveMultiple");
        result += DynamicsSoapBodies.GetRetrieveMultipleRequest(QueryXml, UseQueryExpression);
        result += "</s:Envelope>";

        return result;
    }

    /**
     * @returns The request response type
     */
    public override SessionResponseType ResolveResponseType()
    {return SessionResponseType.STRING;}
}

/**
 * Dynamics Metadata Request
 */
public class DynamicsSoapMetadataRequest : DynamicsSoapRequestBase
{
    public String Entity { get; set; }

    /**
     * Metadata request with a user specified key
     *
     *  @param key  A user defind key, so that the request can be identified upon return
     *  @param authorization, an instance of the DynamnicsSoapAuthorizaiton class
     *  @param baseURL, The url for the organization
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DynamicsSoapMetadataRequest(String key, DynamicsSoapAuthorization authorization, String baseURL, RequestSuccessBlock success, RequestErrorBlock error)
    : base( key,authorization, baseURL, success, error)
    {

    }


    public override String ResolvePostContent()
    {
        String result = "";

        result += "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:a=\"http://www.w3.org/2005/08/addressing\" xmlns:u=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\" xmlns:wsse=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd\">";
        // Metadata goes through "Execute", unlike the fetch request, which uses
        // "RetrieveMultiple".
        result += DynamicsSoapBodies.GetAuthorizationHeader(_baseURL, _authorization.KeyIdentifier, _authorization.Token0, _authorization.Token1, "Execute");

        // A null or empty Entity retrieves all entities.
        if (Entity != null && Entity.Length > 0)
        {result += DynamicsSoapBodies.GetRetrieveEntityRequest(Entity);}
        else
        {result += DynamicsSoapBodies.GetRetrieveALLEntitiesRequest();}

        result += "</s:Envelope>";

        return result;
    }

    /**
     * @returns The request response type
     */
    public override SessionResponseType ResolveResponseType()
    {return SessionResponseType.STRING;}
}
