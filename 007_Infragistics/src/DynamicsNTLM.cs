using System;

namespace Infragistics;

/// <summary>
/// Token values read from the sign-in response and reused in every later SOAP header. Each field is
/// kept as the raw text from the XML.
/// </summary>
public class DynamicsSoapAuthorization
{
    /**
     * Authorization Bearer endpoint
     */
    public String AuthorizationBearer { get; set; }

    /**
     * Token Key Identifier
     */
    public String KeyIdentifier { get; set; }

    /**
     * First Token
     */
    public String Token0 { get; set; }

    /**
     * Second Token
     */
    public String Token1 { get; set; }

    /**
     * Authorization Created date
     */
    public String Created { get; set; }

    /**
     * Authorization Expire date
     */
    public String Expire { get; set; }


}

/// <summary>
/// Holds the URL, domain and credentials that the session reads for NTLM sign-in through the
/// Resolve* overrides.
/// </summary>
public abstract class DynamicsNTLMAuthenticationBase : SessionRequestBase
{
    protected String _url;
    protected String _domain;
    protected String _username;
    protected String _password;

    /**
     * Abstract Base Dynamics NTLM Authentication Request
     *
     * @param url  the base URL for CRM
     * @param username - the username, including the domain
     * @param password - base64 encoded password
     * @param domain - the domain
     * @param success - the callback for the Success Case
     * @param error - the callback for the Error Case
     */
    public DynamicsNTLMAuthenticationBase(String url, String username, String password, String domain, RequestSuccessBlock success, RequestErrorBlock error)
    : base("Authorization", success, error)
    {
        if (NativeStringUtility.EndsWith(url, "/"))
        {_url = url;}
        else
        {
            CPDictionary customVarsForSub1 = new CPDictionary();
            customVarsForSub1["{0:s}"] = url;
            _url = NativeStringUtility.Format("{0:s}/", customVarsForSub1);
        }
        _domain = domain;
        _username = username;
        _password = password;
        // Callbacks run on whatever thread the response arrives on, not on the main thread.
        ExecuteCallbacksOnMainThread = false;
    }


    /**
     * Abstract Base Dynamics NTLM Authentication Request, with a specified key
     *
     * @param key  A user defind key, so that the request can be identified upon return
     * @param url  the base URL for CRM
     * @param username - the username, including the domain
     * @param password - base64 encoded password
     * @param domain - the domain
     * @param success - the callback for the Success Case
     * @param error - the callback for the Error Case
     */
    public DynamicsNTLMAuthenticationBase(String key, String url, String username, String password, String domain, RequestSuccessBlock success, RequestErrorBlock error)
    : base(key, success, error)
    {
        // Same trailing-slash rule as the other constructor. Both constructors must stay in step.
        if (NativeStringUtility.EndsWith(url, "/"))
        {_url = url;}
        else
        {
            CPDictionary customVarsForSub1 = new CPDictionary();
            customVarsForSub1["{0:s}"] = url;
            _url = NativeStringUtility.Format("{0:s}/", customVarsForSub1);
        }
        _domain = domain;
        _username = username;
        _password = password;
        ExecuteCallbacksOnMainThread = false;
    }



    /**
     * Override to append to current action if need be
     */
    public override String ResolveAction()
    {return "";}

    /**
     * @returns The base url
     */
    public override String ResolveBaseURL()
    {return _url;}

    /**
     * @returns The domain
     */
    public override String ResolveDomain()
    {return _domain;}

    /**
     * @returns The username
     */
    public override String ResolveUserName()
    {return _username;}

    /**
     * @returns The password
     */
    public override String ResolvePassword()
    {return _password;}
}

/**
 * This request is the base clas for all NTLM Requests
 *
 */
public class DynamicsNTLMRequestBase : DynamicsNTLMAuthenticationBase
{
    /**
    * Set this variable to the ticket, that should have been returned by get_crm_ticket request
    */
    public String CrmTicket { get; set; }

    /**
    * this variable can be set to ...
    *     1) the general name of the organization if this is a GetCrmTicket Request
    *     2) the organization returned in collect_userinfo, if this is an endpoint request
    */
    public String Organization { get; set; }

    /**
     * @param key  A user defind key, so that the request can be identified upon return
     * @param url  the base URL for CRM
     * @param username - the username, including the domain
     * @param password - base64 encoded password
     * @param domain - the domain
     * @param success - the callback for the Success Case
     * @param error - the callback for the Error Case
     */
    public DynamicsNTLMRequestBase(String key, String url, String username, String password, String domain, RequestSuccessBlock success, RequestErrorBlock error)
    : base(key, url, username, password, domain, success, error)
    {
        // Starts as empty rather than null, so a body that formats it in before it is set gets an
        // empty element rather than a null value.
        CrmTicket = "";
        Organization = "";
    }

    /**
     * @returns The http method
     */
    public override SessionHTTPMethod ResolveHTTPMethod()
    {return SessionHTTPMethod.POST;}

    /**
     * @returns The request content type
     */
    public override SessionContentType ResolveContentType()
    {return SessionContentType.XML;}

    /**
     * @returns The response type
     */
    public override SessionResponseType ResolveResponseType()
    {return SessionResponseType.XML;}

    /**
     * This is called only for success Responses
     *
     * @param  response - the XML response
     * @returns the response
     */
    public override Object ProcessXMLResponse(NativeXmlProxy response)
    {
        return response;
    }

    /**
     * This is called only for Error Response
     *
     * @param error the error returned
     */
    public override void Error(CloudError error)
    {
        base.Error(error);
    }

}

/**
 * This request should be called to get a list of organizations associated with a given user name and password
 */
public class DynamicsNTLMOrganizationsRequest : DynamicsNTLMRequestBase
{
    /**
     * Constructor
     *
     *  @param url  the base URL for CRM
     *  @param username - the username, including the domain
     *  @param password - base64 encoded password
     *  @param domain - the domain
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DynamicsNTLMOrganizationsRequest(String url, String username, String password, String domain, RequestSuccessBlock success, RequestErrorBlock error)
    : base("GetOrganizations", url, username, password, domain, success, error)
    {

    }

    /**
     * @returns The requested action path
     */
    public override String ResolveAction()
    {return "MSCrmServices/2007/AD/CrmDiscoveryService.asmx";}

    /**
     * @returns The posted content
     */
    public override String ResolvePostContent()
    {return DynamicsNTLMSoapBodies.GetOrganizationsRequest();}

    /**
     * This is called only for success Responses
     *
     * @param  response - the XML response
     * @returns the organization names
     */
    public override object ProcessXMLResponse(NativeXmlProxy response)
    {
        // Returns the text of every OrganizationName element found, which can be an empty list.
        return response.FindElementTextByName("OrganizationName");
    }

    /**
     * This is called only for Error Response
     *
     * @param error the error returned
     */
    public override void Error(CloudError error)
    {
        base.Error(error);
    }
}

/**
 * This request gets a CRM ticket for the organization set in the Organization variable
 */
public class DynamicsNTLMCrmTicketRequest : DynamicsNTLMRequestBase
{
    /**
     * Constructor
     *
     *  @param url  the base URL for CRM
     *  @param username - the username, including the domain
     *  @param password - base64 encoded password
     *  @param domain - the domain
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DynamicsNTLMCrmTicketRequest(String url, String username, String password, String domain, RequestSuccessBlock success, RequestErrorBlock error)
    : base("GetCrmTicket", url, username, password, domain, success, error)
    {

    }

    /**
     * @returns The requested action path - this request uses the Discover URL
     */
    public override String ResolveAction()
    {return "MSCrmServices/2007/AD/CrmDiscoveryService.asmx";}

    /**
     * @returns The posted content
     */
    public override String ResolvePostContent()
    {return DynamicsNTLMSoapBodies.GetCrmTicketRequest(Organization);}

    /**
     * This is called only for success Responses
     *
     * @param  response - the XML response
     * @returns the CRM tickets
     */
    public override object ProcessXMLResponse(NativeXmlProxy response)
    {
        // Returns a list of CrmTicket texts. Callers pick the ticket to store in CrmTicket.
        return response.FindElementTextByName("CrmTicket");
    }

    /**
     * This is called only for Error Response
     *
     * @param error the error returned
     */
    public override void Error(CloudError error)
    {
        base.Error(error);
    }
}

/**
 * Metadata Request
 */
public class DynamicsNTLMMetadataRequest : DynamicsNTLMRequestBase
{
    /**
     * Set this variable to limit attributes to a single entity
     */
    public String Entity { get; set; }

    /**
     * Constructor
     *
     *  @param url the base URL for CRM
     *  @param username the username
     *  @param password the password
     *  @param domain the domain
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DynamicsNTLMMetadataRequest(String url, String username, String password, String domain, RequestSuccessBlock success, RequestErrorBlock error)
    : base("GetMetadata", url, username, password, domain, success, error)
    {
        Entity = "";
    }

    /**
     * @returns The requested endpoint action
     */
    public override String ResolveAction()
    {return "MSCrmservices/2007/MetadataService.asmx";}

    /**
     * @returns The posted content
     */
    public override String ResolvePostContent()
    {
        String result = "";
        // A null or empty Entity asks for all entities. Otherwise only the named entity is
        // requested.
        if (Entity != null && Entity.Length > 0)
        {result += DynamicsNTLMSoapBodies.GetEntityRequest(CrmTicket, Organization, Entity);}
        else
        {result += DynamicsNTLMSoapBodies.GetAllEntitiesRequest(CrmTicket, Organization);}

        return result;
    }

    /**
     * This is called only for Error Response
     *
     * @param error the error returned
     */
    public override void Error(CloudError error)
    {
        base.Error(error);
    }

    /**
     * @returns The response type
     */
    public override SessionResponseType ResolveResponseType()
    {return SessionResponseType.STRING;}

    /**
     * @returns the response string
     */
    public override object ProcessStringResponse(String response)
    {
        return response;
    }
}

/**
 * Fetch Request
 */
public class DynamicsNTLMFetchRequest : DynamicsNTLMRequestBase
{
    /**
     * The query xml to fetch
     */
    public String QueryXml { get; set; }

    /**
     * force RetrieveMultiple to use QueryExpression
     */
    public bool UseQueryExpression { get; set; }

    /**
     * Constructor
     *
     *  @param url the org url for CRM services
     *  @param username the username
     *  @param password the password
     *  @param domain the domain
     *  @param success - the callback for the Success Case
     *  @param error - the callback for the Error Case
     */
    public DynamicsNTLMFetchRequest(String url, String username, String password, String domain, RequestSuccessBlock success, RequestErrorBlock error)
    : base("GetFetch", url, username, password, domain, success, error)
    {
        QueryXml = "";
    }

    /**
     * @returns The requested endpoint action
     */
    public override String ResolveAction()
    {return "MSCrmServices/2007/CrmService.asmx";}

    /**
     * @returns The response type
     */
    public override SessionResponseType ResolveResponseType()
    {return SessionResponseType.STRING;}

    /**
     * @returns The posted content
     */
    public override String ResolvePostContent()
    {
        String result = "";

        // The full envelope is built here because GetRetrieveMultipleRequest returns only the
        // s:Body element. The header must come before the body.
        result += "<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">";
        result += "<s:Header>";
        result += DynamicsNTLMSoapBodies.GetAuthenticationHeader(CrmTicket, Organization);
        result += "</s:Header>";
        result += DynamicsNTLMSoapBodies.GetRetrieveMultipleRequest(QueryXml, UseQueryExpression);
        result += "</s:Envelope>";

        return result;
    }

    /**
     * This is called only for success Responses
     *
     * @param  response - the response string
     * @returns the response string
     */
    public override Object ProcessStringResponse(String response)
    {
        return response;
    }

    /**
     * This is called only for Error Response
     *
     * @param error the error returned
     */
    public override void Error(CloudError error)
    {
        base.Error(error);
    }
}
