/*
 * Builds the SOAP XML sent to the CRM discovery, metadata and organization services, along with
 * the paged and aggregate fetch queries that go inside a fetch call. Each static method joins
 * fixed XML with caller values inserted through NativeStringUtility.Format, which takes a
 * dictionary mapping placeholder text to replacement text. GetAuthenticationHeader builds the
 * ticket and organization token that the two metadata builders embed in their headers. The NTLM
 * fetch request wraps that token and GetRetrieveMultipleRequest's body in its own envelope. The
 * query builders return escaped text intended to sit inside the fetchXml element.
 */
using System;

namespace Infragistics;

/**
 * This class hands out different SOAP bodies
 */
public static class DynamicsNTLMSoapBodies
{
    /// <summary>
    /// Builds a discovery Execute call carrying a RetrieveCrmTicketRequest for one organization.
    /// The header token elements are left empty because no ticket exists yet.
    /// DynamicsNTLMCrmTicketRequest posts this and reads CrmTicket elements from the reply.
    /// </summary>
    public static String GetCrmTicketRequest(String organization)
    {
        String result = "";

        result += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
        "<s:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
        "<s:Header>" +
        "<CrmAuthenticationToken xmlns=\"http://schemas.microsoft.com/crm/2007/WebServices\">" +
        "<AuthenticationType xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\"/>" +
        "<CrmTicket xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\"/>" +
        "<OrganizationName xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\"/>" +
        "<CallerId xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\">00000000-0000-0000-0000-000000000000</CallerId>" +
        "</CrmAuthenticationToken>" +
        "</s:Header>" +
        "<s:Body>" +
        "<Execute xmlns=\"http://schemas.microsoft.com/crm/2007/CrmDiscoveryService\">" +
        "<Request xsi:type=\"RetrieveCrmTicketRequest\">";
        // Format replaces each dictionary key it finds in the template with the key's value, so
        // "{0:s}" is matched as literal text here.
        CPDictionary customVarsForSub1 = new CPDictionary();
        customVarsForSub1["{0:s}"] = organization;
        result += NativeStringUtility.Format("<OrganizationName>{0:s}</OrganizationName>", customVarsForSub1);
        result += "</Request>" +
        "</Execute>" +
        "</s:Body>" +
        "</s:Envelope>";

        return result;
    }

    /// <summary>
    /// Uses the same empty-token envelope as GetCrmTicketRequest, but with an empty
    /// RetrieveOrganizationsRequest. It takes no input, so every call returns the same string.
    /// </summary>
    public static String GetOrganizationsRequest()
    {
        String result = "";

        result += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
        "<s:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
        "<s:Header>" +
        "<CrmAuthenticationToken xmlns=\"http://schemas.microsoft.com/crm/2007/WebServices\">" +
        "<AuthenticationType xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\"/>" +
        "<CrmTicket xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\"/>" +
        "<OrganizationName xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\"/>" +
        "<CallerId xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\">00000000-0000-0000-0000-000000000000</CallerId>" +
        "</CrmAuthenticationToken>" +
        "</s:Header>" +
        "<s:Body>" +
        "<Execute xmlns=\"http://schemas.microsoft.com/crm/2007/CrmDiscoveryService\">" +
        "<Request xsi:type=\"RetrieveOrganizationsRequest\"></Request>" +
        "</Execute>" +
        "</s:Body>" +
        "</s:Envelope>";

        return result;
    }

    /// <summary>
    /// Returns only the CrmAuthenticationToken element, not a whole header; callers place it
    /// between s:Header tags themselves. AuthenticationType is fixed at 0, and the ticket and
    /// organization come from the arguments.
    /// </summary>
    public static String GetAuthenticationHeader(String crmTicket, String organization)
    {
        String result = "";

        result += "<CrmAuthenticationToken xmlns=\"http://schemas.microsoft.com/crm/2007/WebServices\">" +
        "<AuthenticationType xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\">0</AuthenticationType>";
        CPDictionary customVarsForSub1 = new CPDictionary();
        customVarsForSub1["{0:s}"] = crmTicket;
        result += NativeStringUtility.Format("<CrmTicket xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\">{0:s}</CrmTicket>", customVarsForSub1);

        CPDictionary customVarsForSub2 = new CPDictionary();
        customVarsForSub2["{0:s}"] = organization;
        result += NativeStringUtility.Format("<OrganizationName xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\">{0:s}</OrganizationName>", customVarsForSub2);
        result += "<CallerId xmlns=\"http://schemas.microsoft.com/crm/2007/CoreTypes\">00000000-0000-0000-0000-000000000000</CallerId>" +
        "</CrmAuthenticationToken>";

        return result;
    }

    /// <summary>
    /// Asks for every entity with MetadataItems set to EntitiesOnly. DynamicsNTLMMetadataRequest
    /// uses it when its Entity is null or empty.
    /// </summary>
    public static String GetAllEntitiesRequest(String crmTicket, String organization)
    {
        String result = "";

        result += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
        "<s:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
        "<s:Header>" +
        DynamicsNTLMSoapBodies.GetAuthenticationHeader(crmTicket, organization) +
        "</s:Header>" +
        "<s:Body>" +
        "<Execute xmlns =\"http://schemas.microsoft.com/crm/2007/WebServices\">" +
        "<Request xsi:type=\"RetrieveAllEntitiesRequest\">" +
        "<MetadataItems>EntitiesOnly</MetadataItems>" +
        "<RetrieveAsIfPublished>true</RetrieveAsIfPublished>" +
        "</Request>" +
        "</Execute>" +
        "</s:Body>" +
        "</s:Envelope>";

        return result;
    }

    /// <summary>
    /// Used when Entity is non-empty; it requests all items of one entity, so "account" becomes
    /// &lt;LogicalName&gt;account&lt;/LogicalName&gt;.
    /// </summary>
    public static String GetEntityRequest(String crmTicket, String organization, String entity)
    {
        String result = "";

        result += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
        "<s:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
        "<s:Header>" +
        DynamicsNTLMSoapBodies.GetAuthenticationHeader(crmTicket, organization) +
        "</s:Header>" +
        "<s:Body>" +
        "<Execute xmlns=\"http://schemas.microsoft.com/crm/2007/WebServices\">" +
        "<Request xsi:type=\"RetrieveEntityRequest\">" +
        "<EntityItems>All</EntityItems>";

        CPDictionary customVarsForSub1 = new CPDictionary();
        customVarsForSub1["{0:s}"] = entity;
        result += NativeStringUtility.Format("<LogicalName>{0:s}</LogicalName>", customVarsForSub1);
        result += "<RetrieveAsIfPublished>true</RetrieveAsIfPublished>" +
        "</Request>" +
        "</Execute>" +
        "</s:Body>" +
        "</s:Envelope>";

        return result;
    }

    /// <summary>
    /// Produces a fetch that counts attributeName under the alias count, followed by the caller's
    /// fetchXmlBody inside the entity element. The finished string goes through HTMLEncodeString so
    /// that it can travel as text inside fetchXml.
    /// </summary>
    public static String GetFetchXmlAggregateRequest(String entity, String attributeName, String fetchXmlBody, bool distinct)
    {
        String distinctString = distinct ? "true" : "false";
        String result = "";

        CPDictionary customVarsForSub1 = new CPDictionary();
        customVarsForSub1["{0:s}"] = distinctString;
        result += NativeStringUtility.Format("<fetch aggregate='true' distinct=\"{0:s}\">", customVarsForSub1);

        CPDictionary customVarsForSub2 = new CPDictionary();
        customVarsForSub2["{0:s}"] = entity;
        result += NativeStringUtility.Format("<entity name='{0:s}'>", customVarsForSub2);

        CPDictionary customVarsForSub3 = new CPDictionary();
        customVarsForSub3["{0:s}"] = attributeName;
        customVarsForSub3["{1:s}"] = fetchXmlBody;
        result += NativeStringUtility.Format("<attribute name='{0:s}' aggregate='count' alias='count'/>{1:s}", customVarsForSub3);

        result += "</entity>";
        result += "</fetch>";

        return (NativeRequestUtility.Utility()).HTMLEncodeString(result);
    }

    /// <summary>
    /// Builds one page of a fetch query. For example, count 50 and page 2 give count="50" page="2",
    /// and the query always asks for the total record count. pageCookie is the cookie from the
    /// previous page, and null means no cookie.
    /// </summary>
    public static String GetFetchXmlRequest(String entity, String attributesXml, int count, int page, String pageCookie, bool distinct)
    {
        // Null becomes an empty string, which yields paging-cookie='' and keeps Format from being
        // run on null.
        if (pageCookie == null)
        {pageCookie = "";}
        else
        {
            // The cookie is escaped twice. First < and > become entities, then each & becomes
            // &amp;, which also hits the entities just made. For example, "<a>" becomes
            // "&amp;lt;a&amp;gt;", so the cookie stays escaped once after the outer fetch is
            // decoded.
            CPDictionary customVarsForSub1 = new CPDictionary();
            // The order matters: the & pass has to come second so that it also rewrites the & of
            // the entities just created.
            customVarsForSub1["<"] = "&lt;";
            customVarsForSub1[">"] = "&gt;";
            pageCookie = NativeStringUtility.Format(pageCookie, customVarsForSub1);
            customVarsForSub1.Clear();
            customVarsForSub1["&"] = "&amp;";
            pageCookie = NativeStringUtility.Format(pageCookie, customVarsForSub1);

        }
        String distinctString = distinct ? "true" : "false";

        String result = "";

        CPDictionary customVarsForSub2 = new CPDictionary();
        customVarsForSub2["{0:s}"] = distinctString;
        // The ints are turned into text before insertion. The ":d" in these keys is only part of
        // the matched placeholder text.
        customVarsForSub2["{1:d}"] = count.ToString();
        customVarsForSub2["{2:d}"] = page.ToString();
        customVarsForSub2["{3:s}"] = pageCookie;
        result += NativeStringUtility.Format("<fetch version=\"1.0\" output-format=\"xml-platform\" mapping=\"logical\" distinct=\"{0:s}\" returntotalrecordcount=\"true\" count=\"{1:d}\" page=\"{2:d}\" paging-cookie='{3:s}'>", customVarsForSub2);

        CPDictionary customVarsForSub3 = new CPDictionary();
        customVarsForSub3["{0:s}"] = entity;
        customVarsForSub3["{1:s}"] = attributesXml;
        result += NativeStringUtility.Format("<entity name=\"{0:s}\">{1:s}</entity>", customVarsForSub3);
        result += "</fetch>";
        // The final pass escapes only < and > across the whole query, so the cookie's &amp;
        // sequences stay as they are. For example, "<fetch" becomes "&lt;fetch".
        CPDictionary customVarsForSub4 = new CPDictionary();
        customVarsForSub4["<"] = "&lt;";
        customVarsForSub4[">"] = "&gt;";
        return NativeStringUtility.Format(result, customVarsForSub4);
    }

    /// <summary>
    /// Returns only the s:Body part; the caller must already have opened the envelope and written
    /// the header, and it closes the envelope afterwards. queryXml is inserted unchanged, so it has
    /// to arrive already escaped, in the form GetFetchXmlRequest returns.
    /// </summary>
    public static String GetRetrieveMultipleRequest(String queryXml, bool useQueryExpression)
    {
        String result = "";

        result += "<s:Body>";  // goes with envelope and header
        result += "<Fetch xmlns=\"http://schemas.microsoft.com/crm/2007/WebServices\">";
        result += "<fetchXml>";
        if (useQueryExpression)
        {
            result += queryXml;
        }
        else
        {result += queryXml;}
        result += "</fetchXml>";
        result += "</Fetch>";
        result += "</s:Body>";

        return result;
    }
}
