/*
 * Turns the Swagger JSON of an Azure ML web service into an AzureServiceMetadata: the URL to post
 * to, the named input and output row properties with their field lists, and any global parameters.
 * The async GetServiceMetadata fetches the document over HTTP and passes the parsed JSON to the
 * synchronous overload. That overload validates host, basePath and schemes, finds the execute
 * path, and fills the request side and then the response side through a chain of helpers. Each
 * helper reports the first problem through errorHandler and returns false or null, so parsing
 * stops at that point. AzureServiceMetadata and AzureServiceMetadataField also convert themselves
 * to and from dictionaries for storage.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.WebResource;

namespace Infragistics.ReportPlus.DataLayer.Engine.ML
{
    /// <summary>
    /// Stateless parser; every member is static, and the only channels back to the caller are the
    /// success and error callbacks.
    /// </summary>
    public class AzureServiceMetadataClient
    {
        /// <summary>
        /// Issues a GET for swaggerUrl and reports either a parsed AzureServiceMetadata to
        /// successHandler or a converted error to errorHandler. The HTTP call is started before
        /// this returns, so the callbacks fire later. The returned TaskHandle is created here and
        /// not handed to the builder.
        /// </summary>
        public static TaskHandle GetServiceMetadata(
            IDataLayerContext context,
            string swaggerUrl,
            DataLayerObjectSuccessBlock successHandler,
            DataLayerErrorBlock errorHandler)
        {
            // Captured by the error lambda so the reported error names the URL that failed.
            string url = swaggerUrl;

            // use a TaskHandle
            TaskHandle task = new TaskHandle();

            // setup the request
            HttpRequestBuilder builder = new HttpRequestBuilder();
            builder.SetURL(url);
            builder.SetHttpMethod(SessionHTTPMethod.GET);
            builder.SetAccept("application/json");
            // Asking for a JSON response type is what lets the success block cast the payload to
            // CPJSONObject.
            builder.SetResponseType(SessionResponseType.JSON);
            builder.SetRequestSuccessBlock((r, o) =>
            {
                var json = (CPJSONObject)o;
                // A null payload ends here, and neither successHandler nor errorHandler is called.
                if (json == null)
                {
                    return;
                }
                // Calls the parsing overload, which has already reported any failure through
                // errorHandler before it returns null.
                var metadata = GetServiceMetadata(json, errorHandler);
                // Checking for null means successHandler only ever gets a complete metadata
                // object.
                if (metadata != null)
                {
                    successHandler(metadata);
                }
            });

            builder.SetErrorHandler(e =>
            {
                // Transport and HTTP failures go through WebResourceMetadataProvider so they
                // arrive in the same error shape as other web resource errors.
                errorHandler(WebResourceMetadataProvider.GetRPErrorFromCloudError(e, url, ""));
            });
            builder.SetRetainRequest(true);

            // execute it
            (builder.Build()).Execute();

            return task;
        }

        /// <summary>
        /// Chooses the URL scheme: the first entry in schemes wins unless a later entry is exactly
        /// "https". For example ["http","https"] gives "https", ["http","ftp"] gives "http", and a
        /// null or empty list gives null, which the caller rejects as invalid.
        /// </summary>
        private static string GetPreferredScheme(CPList schemes)
        {
            // Treats a missing schemes list the same as an empty one, so the loop does not run.
            int schemesCount = schemes == null ? 0 : schemes.Count;
            string preferredScheme = null;
            for (int i = 0; i < schemesCount; i++)
            {
                string scheme = (string)schemes[i];
                if (preferredScheme == null)
                {
                    preferredScheme = scheme;
                }
                else if (scheme == "https")
                {
                    preferredScheme = "https";
                    break;
                }
            }
            return preferredScheme;
        }

        /// <summary>
        /// Synchronous parser for an already-loaded Swagger document. It returns null after calling
        /// errorHandler once on the first failure. The checks run in a fixed order: root fields,
        /// paths, the execute path, definitions, then the request body and the response.
        /// </summary>
        public static AzureServiceMetadata GetServiceMetadata(CPJSONObject swaggerJson, DataLayerErrorBlock errorHandler)
        {
            string host = swaggerJson.ResolveStringForKey("host");
            string basePath = swaggerJson.ResolveStringForKey("basePath");
            string scheme = GetPreferredScheme(swaggerJson.ResolveListForKey("schemes"));
            // All three are required because they are concatenated into ExecuteUrl at the end.
            if (string.IsNullOrEmpty(host) || string.IsNullOrEmpty(basePath) || string.IsNullOrEmpty(scheme))
            {
                errorHandler(new ReportPlusError("Invalid SWAGGER document: host, basePath and schemes are required"));
                return null;
            }

            CPJSONObject paths = swaggerJson.ResolveJSONForKey("paths");
            if (paths == null)
            {
                errorHandler(new ReportPlusError("Invalid SWAGGER document, no paths property found"));
                return null;
            }

            // Path keys are scanned in the order GetKeys returns them, and the first match is the
            // one used.
            CPList pathNames = paths.GetKeys();

            int pathNamesCount = pathNames.Count;
            string executePathName = null;
            for (int i = 0; i < pathNamesCount; i++)
            {
                string pathName = (string)pathNames[i];
                // Only a key that begins with "/execute?" counts, meaning the execute path
                // together with its query string. A bare "/execute" key is not matched.
                if (pathName.StartsWith("/execute?"))
                {
                    executePathName = pathName;
                    break;
                }
            }

            if (executePathName == null)
            {
                errorHandler(new ReportPlusError("No execute path found"));
                return null;
            }

            CPJSONObject executePath = paths.ResolveJSONForKey(executePathName);
            // Both the request and the response schemas are reached through $ref entries, so every
            // later lookup needs this definitions object.
            CPJSONObject definitions = swaggerJson.ResolveJSONForKey("definitions");
            if (definitions == null)
            {
                errorHandler(new ReportPlusError("Invalid SWAGGER document, no definitions property found"));
                return null;
            }

            AzureServiceMetadata metadata = new AzureServiceMetadata();
            // The request is loaded before the response. A failure in either leaves a partially
            // filled object that is discarded.
            if (!LoadExecutionRequest(metadata, executePath, definitions, errorHandler))
            {
                return null;
            }
            if (!LoadExecutionResults(metadata, executePath, definitions, errorHandler))
            {
                return null;
            }

            // Joined with no separators, so basePath is expected to start with "/" and the execute
            // key already starts with "/". The key's query string ends up in the URL.
            metadata.ExecuteUrl = scheme + "://" + host + basePath + executePathName;
            return metadata;
        }

        /// <summary>
        /// Follows post → parameters entry named "body" → schema → referenced definition →
        /// properties. Inputs is required and goes through LoadMetadataFields. GlobalParameters is
        /// optional, and its referenced definition's properties are read as a flat field list.
        /// </summary>
        private static bool LoadExecutionRequest(AzureServiceMetadata metadata, CPJSONObject executePath, CPJSONObject definitions, DataLayerErrorBlock errorHandler)
        {
            CPJSONObject method = executePath.ResolveJSONForKey("post");
            if (method == null)
            {
                errorHandler(new ReportPlusError("No POST method found for executing the request"));
                return false;
            }

            // GetObjectInList renames "$ref" to "_ref" inside each parameter's schema before the
            // lookup, and ResolveDefinition accepts either spelling.
            CPJSONObject body = GetObjectInList(method.ResolveListForKey("parameters"), "name", "body");
            if (body == null)
            {
                errorHandler(new ReportPlusError("No body definition found for executing the request"));
                return false;
            }

            CPJSONObject bodySchema = body.ResolveJSONForKey("schema");
            if (bodySchema == null)
            {
                errorHandler(new ReportPlusError("No schema found in body definition"));
                return false;
            }
            CPJSONObject bodySchemaDef = ResolveDefinition(bodySchema, definitions, "body definition", errorHandler);
            if (bodySchemaDef == null)
            {
                return false;
            }

            CPJSONObject bodySchemaProperties = bodySchemaDef.ResolveJSONForKey("properties");
            if (bodySchemaProperties == null)
            {
                errorHandler(new ReportPlusError("Properties not found in definition referenced by body"));
                return false;
            }
            CPJSONObject inputSchema = bodySchemaProperties.ResolveJSONForKey("Inputs");
            // Read before the Inputs check but only used after Inputs has loaded, so a bad
            // GlobalParameters reference is reported after input errors.
            CPJSONObject globalSchema = bodySchemaProperties.ResolveJSONForKey("GlobalParameters");
            if (inputSchema == null)
            {
                errorHandler(new ReportPlusError("No Inputs property specified for input body"));
                return false;
            }

            CPJSONObject inputDef = ResolveDefinition(inputSchema, definitions, "Inputs", errorHandler);
            if (inputDef == null)
            {
                return false;
            }

            if (!LoadMetadataFields(metadata, inputDef, definitions, true, errorHandler))
            {
                return false;
            }
            // When GlobalParameters is absent, metadata.GlobalParameters keeps its default of
            // null, and ToJson then leaves that key out.
            if (globalSchema != null)
            {
                CPJSONObject globalDef = ResolveDefinition(globalSchema, definitions, "GlobalParameters", errorHandler);
                if (globalDef == null)
                {
                    return false;
                }
                // Global parameters are the properties of the definition itself. They are not
                // wrapped in a single array property the way Inputs and Results are.
                CPList globFields = LoadFields(globalDef, "parameters", errorHandler);
                if (globFields == null)
                {
                    return false;
                }
                metadata.GlobalParameters = globFields;
            }
            return true;
        }

        /// <summary>
        /// Mirror of LoadExecutionRequest for the response side. It looks up post → responses →
        /// "200" → schema → definition → properties → Results, then reads the output rows. Only the
        /// 200 response is considered, so other status codes defined in the document are ignored.
        /// </summary>
        private static bool LoadExecutionResults(AzureServiceMetadata metadata, CPJSONObject executePath, CPJSONObject definitions, DataLayerErrorBlock errorHandler)
        {
            // The post entry is looked up again because each loader works only from the execute
            // path object.
            CPJSONObject method = executePath.ResolveJSONForKey("post");
            if (method == null)
            {
                errorHandler(new ReportPlusError("No POST method found for executing the request"));
                return false;
            }

            CPJSONObject responses = method.ResolveJSONForKey("responses");
            if (responses == null)
            {
                errorHandler(new ReportPlusError("No responses found in request definition"));
                return false;
            }

            CPJSONObject returnObject = responses.ResolveJSONForKey("200");
            if (returnObject == null)
            {
                errorHandler(new ReportPlusError("No 200 response found in request definition"));
                return false;
            }

            CPJSONObject returnObjectSchema = returnObject.ResolveJSONForKey("schema");
            if (returnObjectSchema == null)
            {
                errorHandler(new ReportPlusError("No schema found in response definition"));
                return false;
            }
            CPJSONObject returnObjectDef = ResolveDefinition(returnObjectSchema, definitions, "response definition", errorHandler);
            if (returnObjectDef == null)
            {
                return false;
            }

            CPJSONObject returnObjectProperties = returnObjectDef.ResolveJSONForKey("properties");
            if (returnObjectProperties == null)
            {
                errorHandler(new ReportPlusError("Properties not found in definition referenced by response"));
                return false;
            }
            CPJSONObject resultsSchema = returnObjectProperties.ResolveJSONForKey("Results");
            if (resultsSchema == null)
            {
                errorHandler(new ReportPlusError("No Results property specified for response"));
                return false;
            }

            CPJSONObject resultDef = ResolveDefinition(resultsSchema, definitions, "Results", errorHandler);
            if (resultDef == null)
            {
                return false;
            }

            if (!LoadMetadataFields(metadata, resultDef, definitions, false, errorHandler))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Expects the definition's properties to contain exactly one property of type "array",
        /// whose items reference a row definition. For example, an Inputs definition with
        /// properties {input1: {type: "array", items: {$ref: "#/definitions/Row"}}} sets
        /// InputPropertyName to "input1". The fields then come from Row's properties. isInput
        /// decides whether the result fills the input or the output slots.
        /// </summary>
        private static bool LoadMetadataFields(AzureServiceMetadata metadata, CPJSONObject definition, CPJSONObject definitions, bool isInput, DataLayerErrorBlock errorHandler)
        {
            CPJSONObject properties = definition.ResolveJSONForKey("properties");
            CPList keys = properties.GetKeys();
            // Zero properties, or two or more, are rejected. The single key is the name the
            // service uses for the row array.
            if (keys.Count != 1)
            {
                errorHandler(new ReportPlusError("Invalid number of input properties: " + keys.Count));
                return false;
            }
            string propertyName = (string)keys[0];
            CPJSONObject property = properties.ResolveJSONForKey(propertyName);
            string type = property.ResolveStringForKey("type");
            // Any type other than the string "array" is reported, and a missing type is reported
            // as well.
            if (type == null || type != "array")
            {
                errorHandler(new ReportPlusError("Invalid property type: " + type));
                return false;
            }
            CPJSONObject items = property.ResolveJSONForKey("items");
            if (items == null)
            {
                errorHandler(new ReportPlusError("items element expected for array type"));
                return false;
            }
            // The label passed here only appears in error messages; it is "input attribute" or
            // "output attribute".
            CPJSONObject itemDef = ResolveDefinition(items, definitions, (isInput ? "input" : "output") + " attribute", errorHandler);
            if (itemDef == null)
            {
                return false;
            }
            CPList fields = LoadFields(itemDef, (isInput ? "input" : "output") + " attribute", errorHandler);
            if (fields == null)
            {
                return false;
            }
            if (isInput)
            {
                metadata.InputPropertyName = propertyName;
                metadata.InputFields = fields;
            }
            else
            {
                metadata.OutputPropertyName = propertyName;
                metadata.OutputFields = fields;
            }
            return true;
        }

        /// <summary>
        /// Builds one AzureServiceMetadataField per property of the definition, holding the
        /// property's name, its "type" and its "format". Returns null only when the definition has
        /// no properties object.
        /// </summary>
        private static CPList LoadFields(CPJSONObject definition, string attributeName, DataLayerErrorBlock errorHandler)
        {
            CPJSONObject inputProperties = definition.ResolveJSONForKey("properties");
            if (inputProperties == null)
            {
                errorHandler(new ReportPlusError("No properties found for " + attributeName + " definition"));
                return null;
            }
            CPList propertyNames = inputProperties.GetKeys();
            // Sorted with CompareLiteralCaseInsensitive, so field order does not depend on the key
            // order of the document.
            NativeDataLayerUtility.SortList(propertyNames, (a, b) =>
            {
                return NativeDataLayerUtility.CompareLiteralCaseInsensitive((string)a, (string)b);
            });
            int inputPropertyNameCount = propertyNames.Count;
            CPList fields = new CPList();
            for (int i = 0; i < inputPropertyNameCount; i++)
            {
                string propertyName = (string)propertyNames[i];
                CPJSONObject propDef = inputProperties.ResolveJSONForKey(propertyName);
                string type = propDef.ResolveStringForKey("type");
                // format is often absent in Swagger properties; ResolveStringForKey then yields
                // whatever a missing key gives, and that is stored as is.
                string format = propDef.ResolveStringForKey("format");
                AzureServiceMetadataField field = new AzureServiceMetadataField();
                field.Name = propertyName;
                field.Type = type;
                field.Format = format;
                fields.Add(field);
            }
            return fields;
        }

        /// <summary>
        /// Resolves a schema node's reference to an entry under definitions. "_ref" is checked
        /// before "$ref" so that schemas already renamed by GetObjectInList also resolve. For
        /// example "#/definitions/InputRow" yields the definition named "InputRow".
        /// </summary>
        private static CPJSONObject ResolveDefinition(CPJSONObject parent, CPJSONObject definitions, string name, DataLayerErrorBlock errorHandler)
        {
            string refValue = parent.ResolveStringForKey("_ref");
            if (refValue == null)
            {
                refValue = parent.ResolveStringForKey("$ref");
            }
            if (refValue == null)
            {
                errorHandler(new ReportPlusError("No $ref found in " + name));
                return null;
            }
            const string RefStart = "#/definitions/";
            // Only local references into definitions are supported. External file references and
            // other JSON pointers are reported as invalid.
            if (!refValue.StartsWith(RefStart))
            {
                errorHandler(new ReportPlusError("Invalid $ref found in " + name));
                return null;
            }
            string definitionName = refValue.Substring(RefStart.Length);
            CPJSONObject definition = definitions.ResolveJSONForKey(definitionName);
            // When the name is missing, the error is reported here and null is still returned, so
            // callers just stop without reporting again.
            if (definition == null)
            {
                errorHandler(new ReportPlusError("Definition not found: " + definitionName));
            }
            return definition;
        }

        /// <summary>
        /// Returns the first list entry whose attributeName value equals value, or null for a null
        /// list or no match. While scanning, every JObject entry that has a JObject "schema" has
        /// its "$ref" key moved to "_ref" in place, so the caller's document is changed.
        /// </summary>
        private static CPJSONObject GetObjectInList(CPList list, string attributeName, string value)
        {
            int count = list == null ? 0 : list.Count;
            for (int i = 0; i < count; i++)
            {
                // The rename only applies to raw Newtonsoft entries. Entries of other types go
                // straight to the conversion below.
                if (list[i] is Newtonsoft.Json.Linq.JObject)
                {
                    Newtonsoft.Json.Linq.JObject jObj = (Newtonsoft.Json.Linq.JObject)list[i];
                    if ((object)jObj["schema"] is Newtonsoft.Json.Linq.JObject)
                    {

                        Newtonsoft.Json.Linq.JObject jObjVal = (Newtonsoft.Json.Linq.JObject)jObj["schema"];
                        Newtonsoft.Json.Linq.JToken val = jObjVal["$ref"];
                        if (val != null)
                        {
                            jObjVal.Remove("$ref");
                            jObjVal["_ref"] = val;
                        }
                    }
                }

                CPJSONObject obj = JsonUtility.GetCPJSONObject(list[i]);
                string objValue = obj.ResolveStringForKey(attributeName);
                // The comparison is ordinal and case-sensitive, so a parameter named "Body" does
                // not match "body".
                if (objValue != null && objValue == value)
                {
                    return obj;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Parsed service description. It is stored and restored as a dictionary whose keys match the
    /// property names.
    /// </summary>
    public class AzureServiceMetadata
    {
        public string ExecuteUrl { get; set;  }
        /// <summary>
        /// Each of the three lists holds AzureServiceMetadataField items; ToJson casts every
        /// element to that type.
        /// </summary>
        public CPList GlobalParameters { get; set; }
        public string InputPropertyName { get; set; }
        public CPList InputFields { get; set; }
        public string OutputPropertyName { get; set; }
        public CPList OutputFields { get; set; }

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

        public AzureServiceMetadata()
        {
        }

        /// <summary>
        /// Rebuilds the object from the dictionary that ToJson produced. A list is created only
        /// when its key is present. A missing key leaves that list null, matching the way ToJson
        /// leaves out null lists.
        /// </summary>
        public AzureServiceMetadata(IReadOnlyDictionary<string, object> json)
        {
            ExecuteUrl = JsonUtility.LoadString(json, "ExecuteUrl");
            if (JsonUtility.ContainsKey(json, "GlobalParameters"))
            {
                GlobalParameters = new CPList();
                var arr = NativeDataLayerUtility.GetJsonList(json, "GlobalParameters");
                for (int i = 0; i < arr.Count; i++)
                {
                    var val = new AzureServiceMetadataField(NativeDataLayerUtility.GetJsonObject(arr[i]));
                    GlobalParameters.Add(val);
                }
            }
            InputPropertyName = JsonUtility.LoadString(json, "InputPropertyName");
            if (JsonUtility.ContainsKey(json, "InputFields"))
            {
                InputFields = new CPList();
                var arr = NativeDataLayerUtility.GetJsonList(json, "InputFields");
                for (int i = 0; i < arr.Count; i++)
                {
                    var val = new AzureServiceMetadataField(NativeDataLayerUtility.GetJsonObject(arr[i]));
                    InputFields.Add(val);
                }
            }
            OutputPropertyName = JsonUtility.LoadString(json, "OutputPropertyName");
            if (JsonUtility.ContainsKey(json, "OutputFields"))
            {
                OutputFields = new CPList();
                var arr = NativeDataLayerUtility.GetJsonList(json, "OutputFields");
                for (int i = 0; i < arr.Count; i++)
                {
                    var val = new AzureServiceMetadataField(NativeDataLayerUtility.GetJsonObject(arr[i]));
                    OutputFields.Add(val);
                }
            }
        }

        /// <summary>
        /// Writes the three strings and then each non-null list as an array of field dictionaries.
        /// Passing the result to the dictionary constructor gives back equivalent values.
        /// </summary>
        public Dictionary<string, object> ToJson()
        {
            var output = new Dictionary<string, object>();
            JsonUtility.SaveObject(output, "ExecuteUrl", ExecuteUrl);
            JsonUtility.SaveObject(output, "InputPropertyName", InputPropertyName);
            JsonUtility.SaveObject(output, "OutputPropertyName", OutputPropertyName);
            if (GlobalParameters != null)
            {
                var arr = new List<object>();
                for (int i = 0; i < GlobalParameters.Count; i++)
                {
                    AzureServiceMetadataField val = (AzureServiceMetadataField)GlobalParameters[i];
                    arr.Add(val.ToJson());
                }
                JsonUtility.SaveObject(output, "GlobalParameters", arr);
            }
            if (InputFields != null)
            {
                var arr = new List<object>();
                for (int i = 0; i < InputFields.Count; i++)
                {
                    AzureServiceMetadataField val = (AzureServiceMetadataField)InputFields[i];
                    arr.Add(val.ToJson());
                }
                JsonUtility.SaveObject(output, "InputFields", arr);
            }
            if (OutputFields != null)
            {
                var arr = new List<object>();
                for (int i = 0; i < OutputFields.Count; i++)
                {
                    AzureServiceMetadataField val = (AzureServiceMetadataField)OutputFields[i];
                    arr.Add(val.ToJson());
                }
                JsonUtility.SaveObject(output, "OutputFields", arr);
            }
            return output;
        }

#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member

    }

    /// <summary>
    /// One column of a service schema. Type and Format hold the raw Swagger "type" and "format"
    /// strings.
    /// </summary>
    public class AzureServiceMetadataField
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Format { get; set; }

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

        public AzureServiceMetadataField()
        {
        }

        /// <summary>
        /// Reads the keys written by ToJson.
        /// </summary>
        public AzureServiceMetadataField(IReadOnlyDictionary<string, object> json)
        {
            Name = JsonUtility.LoadString(json, "Name");
            Type = JsonUtility.LoadString(json, "Type");
            Format = JsonUtility.LoadString(json, "Format");
        }

        public Dictionary<string, object> ToJson()
        {
            var output = new Dictionary<string, object>();
            JsonUtility.SaveObject(output, "Name", Name);
            JsonUtility.SaveObject(output, "Type", Type);
            JsonUtility.SaveObject(output, "Format", Format);
            return output;
        }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member

    }

}
