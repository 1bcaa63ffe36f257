/*
 * Builds the XML strings for SOAP calls to a Dynamics CRM organization service by string
 * concatenation. Each placeholder is filled through NativeStringUtility.Format, using a
 * CPDictionary with one entry per placeholder. GetAuthorizationEnvelope produces a complete
 * sign-in envelope that carries the username and password. GetAuthorizationHeader produces only an
 * s:Header fragment, and the Retrieve builders produce s:Body fragments; the header uses the s and
 * a prefixes without declaring them, and each body uses s without declaring it, so a fragment is
 * valid only inside an envelope that declares those prefixes. The two FetchXML builders return
 * encoded text that fits inside the b:Query element written by GetRetrieveMultipleRequest.
 */
using System;

namespace Infragistics {

/// <exclude />
public static class DynamicsSoapBodies {

	/// <summary>
	/// Returns a full WS-Trust Issue envelope addressed to the online login endpoint. The AppliesTo
	/// address is chosen from crmBase by DynamicsSoapHelpers.GetOnlineUrn, so a crmBase with no
	/// known regional host still yields the default region.
	/// </summary>
	public static string GetAuthorizationEnvelope(string crmBase, string username,
		string password) {
		String urn = DynamicsSoapHelpers.GetOnlineUrn(crmBase);
		String body = "" + @"<s:Envelope xmlns:s=""http://www.w3.org/2003/05/soap-envelope"" xmlns:a=""http://www.w3.org/2005/08/addressing"" xmlns:u=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"">" 
							+ @"<s:Header>" 
							+ @"<a:Action s:mustUnderstand=""1"">http://schemas.xmlsoap.org/ws/2005/02/trust/RST/Issue</a:Action>";
		// Each call draws a fresh id, so two envelopes built from the same arguments still differ
		// in their MessageID.
		body += NativeStringUtility.Format(@"<a:MessageID>urn:uuid:{0:s} </a:MessageID>", new CPDictionary {
				{ "{0:s}", CPStringUtility.GenerateUniquieID() }
		});
		body += 
			@"<a:ReplyTo>" 
			+ @"<a:Address>http://www.w3.org/2005/08/addressing/anonymous</a:Address>" 
			+ @"</a:ReplyTo>" 
			+ @"<a:To s:mustUnderstand=""1"">https://login.microsoftonline.com/RST2.srf</a:To>" 
			+ @"<o:Security s:mustUnderstand=""1"" xmlns:o=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd"">" 
			+ @"<u:Timestamp u:Id=""_0"">";
		// Created and Expires each read DateUtility.Now() separately; the extra argument 1 passed
		// for Expires is what makes the two stamps differ.
		body += NativeStringUtility.Format(@"<u:Created>{0:s}</u:Created>", new CPDictionary {
				{ "{0:s}", DateUtility.ConvertDateToRFC3339(DateUtility.Now()) }
		});
		body += NativeStringUtility.Format(@"<u:Expires>{0:s}</u:Expires>", new CPDictionary {
				{ "{0:s}", DateUtility.ConvertDateToRFC3339(DateUtility.Now(), 1) }
		});
		body += 
			@"</u:Timestamp>";
		// The token id wraps a second, separately generated id, so it does not repeat the
		// MessageID.
		body += NativeStringUtility.Format(@"<o:UsernameToken u:Id=""uuid-{0:s}-1"">", new CPDictionary {
				{ "{0:s}", CPStringUtility.GenerateUniquieID() }
		});
		// Username and password are encoded before insertion, so characters such as
		// '<' or '&' do not change the envelope.
		body += NativeStringUtility.Format(@"<o:Username>{0:s}</o:Username>", new CPDictionary {
				{ "{0:s}", NativeRequestUtility.Utility().HTMLEncodeString(username) }
		});
		body += NativeStringUtility.Format(@"<o:Password>{0:s}</o:Password>", new CPDictionary {
				{ "{0:s}", NativeRequestUtility.Utility().HTMLEncodeString(password) }
		});
		body += 
			@"</o:UsernameToken>" 
			+ @"</o:Security>" 
			+ @"</s:Header>" 
			+ @"<s:Body>" 
			+ @"<trust:RequestSecurityToken xmlns:trust=""http://schemas.xmlsoap.org/ws/2005/02/trust"">" 
			+ @"<wsp:AppliesTo xmlns:wsp=""http://schemas.xmlsoap.org/ws/2004/09/policy"">" 
			+ @"<a:EndpointReference>";
		// urn is a value such as crmemea:dynamics.com, which gives urn:crmemea:dynamics.com here.
		body += NativeStringUtility.Format(@"<a:Address>urn:{0:s}</a:Address>", new CPDictionary {
				{ "{0:s}", urn }
		});
		body += 
			@"</a:EndpointReference>" 
			+ @"</wsp:AppliesTo>" 
			+ @"<trust:RequestType>http://schemas.xmlsoap.org/ws/2005/02/trust/Issue</trust:RequestType>" 
			+ @"</trust:RequestSecurityToken>" 
			+ @"</s:Body>" 
			+ @"</s:Envelope>";
		return body;
	}

	/// <summary>
	/// Returns only the header. keyIdentifier, token0 and token1 are inserted as given into the
	/// encrypted assertion: token0 is the cipher of the encrypted key and token1 is the cipher of
	/// the data. action is appended to the IOrganizationService contract path to form the SOAP
	/// action, for example Execute or RetrieveMultiple for the bodies built below.
	/// </summary>
	public static string GetAuthorizationHeader(string baseUrl, string keyIdentifier,
		string token0, string token1, string action) {
		// Drops a single trailing slash so the service path appended in the To element gets
		// exactly one separator. For example, "base/" becomes "base" and the To value becomes
		// base/XRMServices/2011/Organization.svc; a value ending in two slashes keeps one of them.
		string url = NativeStringUtility.EndsWith(baseUrl, "/") ? NativeStringUtility.Substring(baseUrl, 0, baseUrl.Length -
			1) : baseUrl;

		string body = "" + @"<s:Header>"
							+ NativeStringUtility.Format(@"<a:Action s:mustUnderstand=""1"">http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/{0:s}</a:Action>", new CPDictionary {
				{ "{0:s}", action }
		}) 
							+ @"<Security xmlns=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd"">" 
							+ @"<EncryptedData Id=""Assertion0"" Type=""http://www.w3.org/2001/04/xmlenc#Element"" xmlns=""http://www.w3.org/2001/04/xmlenc#"">" 
							+ @"<EncryptionMethod Algorithm=""http://www.w3.org/2001/04/xmlenc#tripledes-cbc""/>" 
							+ @"<ds:KeyInfo xmlns:ds=""http://www.w3.org/2000/09/xmldsig#"">" 
							+ @"<EncryptedKey>" 
							+ @"<EncryptionMethod Algorithm=""http://www.w3.org/2001/04/xmlenc#rsa-oaep-mgf1p""/>" 
							+ @"<ds:KeyInfo Id=""keyinfo"">" 
							+ @"<wsse:SecurityTokenReference xmlns:wsse=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd"">";
		body += NativeStringUtility.Format(@"<wsse:KeyIdentifier EncodingType =""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary"" ValueType=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509SubjectKeyIdentifier"">{0:s}</wsse:KeyIdentifier>", new CPDictionary {
				{ "{0:s}", keyIdentifier }
		});
		body += 
			@"</wsse:SecurityTokenReference>" 
			+ @"</ds:KeyInfo>" 
			+ @"<CipherData>";
		body += NativeStringUtility.Format(@"<CipherValue>{0:s}</CipherValue>", new CPDictionary {
				{ "{0:s}", token0 }
		});
		body += 
			@"</CipherData>" 
			+ @"</EncryptedKey>" 
			+ @"</ds:KeyInfo>" 
			+ @"<CipherData>";
		body += NativeStringUtility.Format(@"<CipherValue>{0:s}</CipherValue>", new CPDictionary {
				{ "{0:s}", token1 }
		});
		body += 
			@"</CipherData>" 
			+ @"</EncryptedData>" 
			+ @"</Security>";
		// A fresh id per call, as in the sign-in envelope.
		body += NativeStringUtility.Format(@"<a:MessageID>urn:uuid:{0:s}</a:MessageID>", new CPDictionary {
				{ "{0:s}", CPStringUtility.GenerateUniquieID() }
		});
		body += 
			@"<a:ReplyTo>" 
			+ @"<a:Address>http://www.w3.org/2005/08/addressing/anonymous</a:Address>" 
			+ @"</a:ReplyTo>";
		body += NativeStringUtility.Format(@"<a:To s:mustUnderstand=""1"">{0:s}/XRMServices/2011/Organization.svc</a:To>", new CPDictionary {
				{ "{0:s}", url }
		});
		body += 
			@"</s:Header>";
		return body;
	}

	/// <summary>
	/// Counts rows of entity through an aggregate count on attributeName, with the result alias
	/// count. fetchXmlBody is appended raw after that attribute inside the entity element, so it
	/// can carry filters or link-entities. distinct becomes the literal "true" or "false".
	/// </summary>
	public static string GetFetchXmlAggregateRequest(string entity, string attributeName,
		string fetchXmlBody, bool distinct) {
		String dtct = distinct ? "true" : "false";
		String body = "";
		body += NativeStringUtility.Format(@"<fetch aggregate='true' distinct=""{0:s}"">", new CPDictionary {
				{ "{0:s}", dtct }
		});
		body += NativeStringUtility.Format(@"<entity name='{0:s}'>", new CPDictionary {
				{ "{0:s}", entity }
		});
		body += NativeStringUtility.Format(@"<attribute name='{0:s}' aggregate='count' alias='count'/>{1:s}", new CPDictionary {
				{ "{0:s}", attributeName },
				{ "{1:s}", fetchXmlBody }
		});
		body += "</entity>";
		body += "</fetch>";

		// Encoding the finished query turns its markup into escaped text. In that form
		// GetRetrieveMultipleRequest can place it inside b:Query without it being read as child
		// elements.
		return NativeRequestUtility.Utility().HTMLEncodeString(body);
	}

	/// <summary>
	/// A null pageCookie becomes empty, so the paging-cookie attribute is always written. Example:
	/// entity "account", count 50, page 2 and distinct false give a fetch element with
	/// distinct="false" count="50" page="2" paging-cookie="". That element wraps an account entity
	/// element holding attributesXml.
	/// </summary>
	public static string GetFetchXmlRequest(string entity, string attributesXml, int count,
		int page, string pageCookie, bool distinct) {
		if (pageCookie == null) {
			pageCookie = "";
		}
		String dtct = distinct ? "true" : "false";
		String body = "";
		body += NativeStringUtility.Format(@"<fetch version=""1.0"" output-format=""xml-platform"" mapping=""logical"" distinct=""{0:s}"" returntotalrecordcount=""true"" count=""{1:d}"" page=""{2:d}"" paging-cookie=""{3:s}"">", new CPDictionary {
				{ "{0:s}", dtct },
				{ "{1:d}", count.ToString() },
				{ "{2:d}", page.ToString() },
				{ "{3:s}", pageCookie }
		});
		body += NativeStringUtility.Format(@"<entity name=""{0:s}"">{1:s}</entity>", new CPDictionary {
				{ "{0:s}", entity },
				{ "{1:s}", attributesXml }
		});
		body += "</fetch>";

		return NativeRequestUtility.Utility().HTMLEncodeString(body);
	}

	/// <summary>
	/// A fixed body with no inputs: it asks for entity-level metadata of every entity, with
	/// RetrieveAsIfPublished set to true.
	/// </summary>
	public static string GetRetrieveALLEntitiesRequest() {
		return ""
		+ @"<s:Body>"
		+ @"<Execute xmlns=""http://schemas.microsoft.com/xrm/2011/Contracts/Services"" xmlns:i=""http://www.w3.org/2001/XMLSchema-instance"">"
		+ @"<request i:type=""a:RetrieveAllEntitiesRequest"" xmlns:a=""http://schemas.microsoft.com/xrm/2011/Contracts"">"
		+ @"<a:Parameters xmlns:b=""http://schemas.datacontract.org/2004/07/System.Collections.Generic"">"
		+ @"<a:KeyValuePairOfstringanyType>"
		+ @"<b:key>EntityFilters</b:key> "
		+ @"<b:value i:type=""c:EntityFilters"" xmlns:c=""http://schemas.microsoft.com/xrm/2011/Metadata"">Entity</b:value>"
		+ @"</a:KeyValuePairOfstringanyType>"
		+ @"<a:KeyValuePairOfstringanyType> "
		+ @"<b:key>RetrieveAsIfPublished</b:key>"
		+ @"<b:value i:type=""c:boolean"" xmlns:c=""http://www.w3.org/2001/XMLSchema"">true</b:value>"
		+ @"</a:KeyValuePairOfstringanyType>"
		+ @"</a:Parameters>"
		+ @"<a:RequestId i:nil=""true"" />"
		+ @"<a:RequestName>RetrieveAllEntities</a:RequestName>"
		+ @"</request>"
		+ @"</Execute>"
		+ @"</s:Body>";

	}

	/// <summary>
	/// Asks for one entity's metadata, including its attributes, privileges and relationships, with
	/// RetrieveAsIfPublished set to false. entity is written as the LogicalName parameter.
	/// </summary>
	public static string GetRetrieveEntityRequest(string entity) {
		String body = ""
		+ @"<s:Body>"
		+ @"<Execute xmlns=""http://schemas.microsoft.com/xrm/2011/Contracts/Services"" xmlns:i=""http://www.w3.org/2001/XMLSchema-instance"">"
		+ @"<request i:type=""a:RetrieveEntityRequest"" xmlns:a=""http://schemas.microsoft.com/xrm/2011/Contracts"">"
		+ @"<a:Parameters xmlns:b=""http://schemas.datacontract.org/2004/07/System.Collections.Generic"">"
		+ @"<a:KeyValuePairOfstringanyType>"
		+ @"<b:key>EntityFilters</b:key> "
		+ @"<b:value i:type=""c:EntityFilters"" xmlns:c=""http://schemas.microsoft.com/xrm/2011/Metadata"">Entity Attributes Privileges Relationships</b:value>"
		+ @"</a:KeyValuePairOfstringanyType>"
		+ @"<a:KeyValuePairOfstringanyType>"
		+ @"<b:key>MetadataId</b:key>"
		+ @"<b:value i:type=""c:guid"" xmlns:c=""http://schemas.microsoft.com/2003/10/Serialization/"">00000000-0000-0000-0000-000000000000</b:value>"
		+ @"</a:KeyValuePairOfstringanyType>"
		+ @"<a:KeyValuePairOfstringanyType>"
		+ @"<b:key>RetrieveAsIfPublished</b:key>"
		+ @"<b:value i:type=""c:boolean"" xmlns:c=""http://www.w3.org/2001/XMLSchema"">false</b:value>"
		+ @"</a:KeyValuePairOfstringanyType>"
		+ @"<a:KeyValuePairOfstringanyType>"
		+ @"<b:key>LogicalName</b:key>";
		body += NativeStringUtility.Format(@"<b:value i:type=""c:string"" xmlns:c=""http://www.w3.org/2001/XMLSchema"">{0:s}</b:value>", new CPDictionary {
				{ "{0:s}", entity }
		});
		body += 
			@"</a:KeyValuePairOfstringanyType>" 
			+ @"</a:Parameters>" 
			+ @"<a:RequestId i:nil=""true"" />" 
			+ @"<a:RequestName>RetrieveEntity</a:RequestName>" 
			+ @"</request>" 
			+ @"</Execute>" 
			+ @"</s:Body>";

		return body;
	}

	/// <summary>
	/// With useQueryExpression true, queryXml is copied in unchanged and must already be a complete
	/// query element. Otherwise it is wrapped as a FetchExpression and is expected as escaped
	/// FetchXML text, such as GetFetchXmlRequest returns.
	/// </summary>
	public static string GetRetrieveMultipleRequest(string queryXml, bool useQueryExpression) {
		String body = "";
		body += "<s:Body>";
		body += @"<RetrieveMultiple xmlns=""http://schemas.microsoft.com/xrm/2011/Contracts/Services"" xmlns:i=""http://www.w3.org/2001/XMLSchema-instance"">";
		if (useQueryExpression)
			body += queryXml;
		else {
			body += @"<query i:type=""b:FetchExpression"" xmlns:b=""http://schemas.microsoft.com/xrm/2011/Contracts"">";
			body += NativeStringUtility.Format(@"<b:Query>{0:s}</b:Query>", new CPDictionary {
				{ "{0:s}", queryXml }
			});
			body += @"</query>";
		}
		body += @"</RetrieveMultiple>";
		body += "</s:Body>";
		return body;
	}
}

}
