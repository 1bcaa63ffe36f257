/*
 * Sends a table of input rows to an Azure Machine Learning scoring endpoint as one POST request,
 * and turns the JSON reply into a column-oriented table. ExecuteDataTask builds the body
 * {"Inputs": {inputName: rows}, "GlobalParameters": {...}}, authenticates with a bearer key, and
 * registers two callbacks. On success, ParseResult finds Results and then the named output list,
 * and hands that list to ParseResultList. On failure, the service error is converted into a
 * ReportPlusError. Any parse failure is reported through errorHandler and keeps successHandler
 * from running, and a TaskHandle is created up front and returned on every path.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;


namespace Infragistics.ReportPlus.DataLayer.Engine.ML
{
    public class AzureTaskExecutor
    {
        public AzureTaskExecutor()
        {
        }

        /// <summary>
        /// Callers get results only through successHandler or errorHandler, because the returned
        /// TaskHandle is never linked to the request in this method. outputFields fixes the order
        /// and types of the columns in the table passed to successHandler.
        /// </summary>
        public TaskHandle ExecuteDataTask(IDataLayerContext context, AzureMLDataProcessingTask dataTask, CPList inputData, 
            NativeTypedDictionary parameters, List<DataProcessingOutputField> outputFields, DataLayerObjectSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            string url = dataTask.Url;

            //Submit the job to the Batch Service
            TaskHandle taskHandle = new TaskHandle();

            HttpRequestBuilder httpBuilder = new HttpRequestBuilder();
            httpBuilder.SetURL(url);
            httpBuilder.AddHeader("Authorization", "Bearer " + dataTask.Key);

            //Map the input data as REST call input
            Dictionary<string, object> inputNameToTableMap = new Dictionary<string, object>();

            // A null or empty InputAttributeName falls back to "input1", so the rows are placed
            // under Inputs.input1.
            string inputAttributeName = string.IsNullOrEmpty(dataTask.InputAttributeName) ? "input1" : dataTask.InputAttributeName;
            inputNameToTableMap[inputAttributeName] = inputData;

            Dictionary<string, object> inputRoot = new Dictionary<string, object>();
            inputRoot["Inputs"] = inputNameToTableMap;

            //GlobalParameters — the runtime parameter values, if any.
            inputRoot["GlobalParameters"] = GetParametersDictionary(dataTask, parameters);

            //Serialize to the JSON the Azure documentation specifies
            string serialized = NativeDataLayerUtility.SerializeToJson(inputRoot, errorHandler);
            // When serialization yields null, no request is built or sent and this method calls
            // neither handler itself; errorHandler was handed to SerializeToJson instead.
            if (serialized == null)
            {
                return taskHandle;
            }

            httpBuilder.SetBody(serialized);
            httpBuilder.SetHttpMethod(SessionHTTPMethod.POST);
            httpBuilder.SetAccept("application/json");
            // Asking for a JSON response is what lets the success callback cast its data argument
            // to CPJSONObject.
            httpBuilder.SetResponseType(SessionResponseType.JSON);
            httpBuilder.SetContentType("application/json");

            httpBuilder.SetRequestSuccessBlock(delegate(RequestBase request, object data) {
                // The output name is resolved inside the callback with the same fallback rule as
                // the input name, defaulting to "output1".
                string outputAttributeName = string.IsNullOrEmpty(dataTask.OutputAttributeName) ? "output1" : dataTask.OutputAttributeName;

                //Parse JSON and convert to data table
                CPList outputData = ParseResult((CPJSONObject)data, outputAttributeName, outputFields, errorHandler);
                // ParseResult returns null only after it has already called errorHandler, so
                // returning here means no reply reaches both handlers.
                if (outputData == null)
                {
                    return;
                }

                successHandler(outputData);
            });

            // Transport or service failures skip parsing entirely, and the endpoint URL is passed
            // to the conversion together with the cloud error.
            httpBuilder.SetErrorHandler(delegate(CloudError cloudError) {
                ReportPlusError error = Providers.WebResource.WebResourceMetadataProvider.GetRPErrorFromCloudError(cloudError, url, "");
                errorHandler(error);
            });
            
            httpBuilder.SetRetainRequest(true);

            // Execute runs only after the body, headers and both callbacks are set on the builder.
            RequestBase scoringRequest = httpBuilder.Build();
            scoringRequest.Execute();

            return taskHandle;
        }
        
        // Build the GlobalParameters dictionary from the runtime parameters, empty when there are none.
        static Dictionary<string, object> GetParametersDictionary(AzureMLDataProcessingTask dataTask, NativeTypedDictionary runtimeParameters)
        {
            if (runtimeParameters == null)
            {
                return new Dictionary<string, object>();
            }
            return runtimeParameters.GetValuesDictionary();
        }

        /// <summary>
        /// Expects a reply shaped like {"Results": {outputAttributeName: [row, ...]}}. A missing
        /// Results object or a missing output list each produce a ReportPlusError that names the
        /// absent element, followed by a null return.
        /// </summary>
        private static CPList ParseResult(CPJSONObject json, string outputAttributeName, List<DataProcessingOutputField> outputFields, DataLayerErrorBlock errorHandler)
        {
            //request success
            CPJSONObject resultsJSON = json.ResolveJSONForKey("Results");
            if (resultsJSON == null)
            {
                ReportPlusError error = new ReportPlusError("Results element not found");
                errorHandler(error);
                return null;
            }

            CPList list = resultsJSON.ResolveListForKey(outputAttributeName);
            if (list == null)
            {
                ReportPlusError error = new ReportPlusError(outputAttributeName + " element not found");
                errorHandler(error);
                return null;
            }
            
            return ParseResultList(list, outputFields, errorHandler);
        }
        
        /// <summary>
        /// Converts a list of row objects into a list of columns, one per output field in
        /// outputFields order, so outputTable[col] holds every row's value for field col. For
        /// example, fields Score (Number) and Label (String) with rows [{"Score":0.7,"Label":"a"}]
        /// give outputTable[0] = [0.7] and outputTable[1] = ["a"]. An empty row list yields empty
        /// columns, and an empty field list yields an empty table whatever the rows hold.
        /// </summary>
        private static CPList ParseResultList(CPList list, List<DataProcessingOutputField> outputFields, DataLayerErrorBlock errorHandler)
        {
            int count = list.Count;
            int outputFieldsCount = outputFields.Count;
            CPList outputTable = new CPList();

            // Type decisions are made once per field and cached in these flags, so the row loop
            // only indexes arrays. IsBoolean is consulted only for Number fields.
            bool[] doubleColumn = new bool[outputFieldsCount];
            bool[] isBooleanColumn = new bool[outputFieldsCount];
            List<string> columnNames = new List<string>();

            for (int i = 0; i < outputFieldsCount; i++)
            {
                DataProcessingOutputField outputField = outputFields[i];

                columnNames.Add(outputField.OutputColumnName);

                if (outputField.DataType == DashboardDataType.Number)
                {
                    outputTable.Add(new DoubleArrayBackedList(count));
                    doubleColumn[i] = true;
                
                }
                else
                {
                    outputTable.Add(new ObjectArrayBackedList(count));
                }

                isBooleanColumn[i] = outputField.IsBoolean;
            }

            for (int r = 0; r < count; r++)
            {
                // Each cell is looked up by its field's OutputColumnName, not by its position
                // within the row object.
                IReadOnlyDictionary<string, object> rowJSON = NativeDataLayerUtility.GetJsonObject(list[r]);
                for (int col = 0; col < outputFieldsCount; col++)
                {
                    string columnName = columnNames[col];

                    if (doubleColumn[col])
                    {
                        DoubleArrayBackedList doubleColumnArray = (DoubleArrayBackedList) outputTable[col];
                        if (isBooleanColumn[col])
                        {
                            //treat Boolean columns as number columns: 1 for true, 0 for false or null.
                            bool? boolValue = JsonUtility.LoadOptionalBool(rowJSON, columnName);
                            // A null or false value becomes 0 and true becomes 1, so a Number
                            // field flagged IsBoolean never holds NaN.
                            bool isTrue = !NativeDataLayerUtility.IsNullBool(boolValue) && NativeDataLayerUtility.UnwrapBool(boolValue);
                            doubleColumnArray.Add(isTrue ? 1 : 0);
                        }
                        else
                        {
                            double? doubleValue = JsonUtility.LoadOptionalDouble(rowJSON, columnName);
                            // A null number is stored as NaN so the row still occupies its slot in
                            // the column; for example, values 2 and null give [2, NaN].
                            doubleColumnArray.Add(!NativeDataLayerUtility.IsNullDouble(doubleValue) ? NativeDataLayerUtility.UnwrapDouble(doubleValue) : double.NaN);
                        }
                    }
                    else
                    {

                        ObjectArrayBackedList objectColumnArray = (ObjectArrayBackedList) outputTable[col];

                        object cellValue = JsonUtility.LoadObject(rowJSON, columnName);

                        // Cells of non-Number fields keep whatever object the JSON holds, passed
                        // through WrapNull.
                        objectColumnArray.Add(NativeDataLayerUtility.WrapNull(cellValue));
                    }
                }
            }

            return outputTable;
        }
    }
}
