/*
 * Runs a SQL command over an IDbConnection made by a caller-supplied factory. Each result row is
 * streamed into an IDataLoader's prepared row, with values converted by the row schema's field
 * type. The connection is opened, optionally set up by postOpenSetup, and given parameters from a
 * CPDictionary before the reader runs. Errors from the loader are held in a local variable rather
 * than passed on at once. Thus either the success handler or the original error handler is called
 * once, after the connection is disposed. All work is synchronous, so the returned TaskHandle
 * refers to finished work.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reveal.Core;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using System.Data;

namespace Infragistics.ReportPlus.DataLayer.Providers.Sql
{
    /// <summary>
    /// This class is a helper used to run data queries against providers based on System.Data.IDbConnection that return standard data row objects
    /// </summary>
    public class SystemDataQueryLoader
    {
        readonly Func<BaseDataSource, IDbConnection> connectionFactory;
        /// <summary>
        /// Converts a non-null database value into a date for Date, DateTime and Time fields. It is
        /// supplied by the provider, or defaults to GetDateTimeFieldValue.
        /// </summary>
        readonly Func<Object, DashboardDataType, DateTime?> dateTimeFieldValueConverter;
        /// <summary>
        /// May stay null; DateTime parameters are then bound unchanged.
        /// </summary>
        readonly Func<DateTime?, Object> dateTimeParameterValueConverter;
        readonly Action<IDbConnection> postOpenSetup;

        public SystemDataQueryLoader(
            Func<BaseDataSource, IDbConnection> connectionFactory,
            Action<IDbConnection> postOpenSetup = null,
            Func<object, DashboardDataType, DateTime?> dateTimeFieldValueConverter = null,
            Func<DateTime?, Object> dateTimeParameterValueConverter = null)
        {
            this.connectionFactory = connectionFactory;
            this.postOpenSetup = postOpenSetup;
            // After construction the field converter always has a value, so the row loop calls it
            // without a check. The parameter converter may stay null, and AddParameters checks it.
            this.dateTimeFieldValueConverter = dateTimeFieldValueConverter ?? GetDateTimeFieldValue;
            this.dateTimeParameterValueConverter = dateTimeParameterValueConverter;
        }

        public TaskHandle RunDataQuery(
            IServiceLocator serviceMan,
            BaseDataSource ds,
            BaseDataSourceItem dsItem,
            string sqlQuery, CPDictionary parameters,
            List<Field> fieldList,
            IDataLoader loader,
            DataLayerSuccessBlock handler,
            DataLayerErrorBlock errorHandlerOrig
            )
        {
            ReportPlusError failure = null;
            // The loader receives this wrapper instead of the caller's handler. If several errors
            // are reported, only the last one is kept and forwarded after the connection is
            // released.
            DataLayerErrorBlock errorHandler = (e) =>
            {
                failure = e;
            };

            var taskHandle = new TaskHandle();
            try
            {
                using (var connection = connectionFactory(ds))
                {
                    connection.Open();
                    // The optional setup runs on the opened connection before any command is
                    // created.
                    this.postOpenSetup?.Invoke(connection);
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = sqlQuery;
                        if (parameters != null && parameters.Count > 0)
                        {
                            AddParameters(command, parameters);
                        }

                        // One prepared row is refilled in place for each record before AppendRow
                        // is called.
                        var row = loader.PreparedRow;

                        IDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // The loader's row schema, not the reader, sets the field count.
                            // Reader columns are matched to schema fields by position, and extra
                            // reader columns are ignored.
                            var numFields = row.FieldCount;

                            for (int index = 0; index < numFields; index++)
                            {
                                var o = reader[index];
                                var fieldType = row.Schema[index].Type;
                                // Both null and DBNull become null cells, whatever the field type.
                                if (o != null && !(o is DBNull))
                                {
                                    switch (fieldType)
                                    {
                                        case DashboardDataType.Number:
                                            {
                                                // Any numeric database type, such as a decimal 12.5,
                                                // is turned into the double 12.5 by
                                                // TypeHelperObject.
                                                double? value = TypeHelperObject.ConvertToNullableDouble(o);
                                                row.SetNumericValue(index, value.Value);
                                            }
                                            break;
                                        case DashboardDataType.Date:
                                        case DashboardDataType.DateTime:
                                        case DashboardDataType.Time:
                                            {
                                                // Date, DateTime and Time share one converter, which
                                                // gets the field type to tell them apart.
                                                var value = dateTimeFieldValueConverter(o, fieldType);
                                                row.SetDateValue(index, value.Value);
                                            }
                                            break;
                                        default:
                                            {
                                                // All other field types are stored as text: strings
                                                // as they are, and other objects through ToString.
                                                string value = (o is string) ? (string)o : o.ToString();
                                                row.SetStringValue(index, value);
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    row.SetNullValue(index);
                                }
                            }

                            // A false result from the loader stops reading early; Finished is
                            // still called afterwards.
                            if (!loader.AppendRow(errorHandler))
                            {
                                break;
                            }
                        }
                        loader.Finished(false, errorHandler);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the factory, Open, setup, execution, conversion or the loader go
                // straight to the original handler. Any captured loader failure is then dropped,
                // and the success handler is not called.
                errorHandlerOrig(ReportPlusError.CreateError(e));
                return taskHandle;
            }

            // The loader's reported failure, if any, decides between success and error only after
            // all resources are disposed.
            if (failure == null)
            {
                handler();
            }
            else
            {
                errorHandlerOrig(failure);
            }
            return taskHandle;
        }

        private DateTime? GetDateTimeFieldValue(Object dbObject, DashboardDataType fieldType)
        {
            // The default conversion is TypeHelperObject.ConvertTo with the field type, cast to a
            // nullable DateTime.
            return (DateTime?)TypeHelperObject.ConvertTo(dbObject, fieldType);
        }

        private void AddParameters(IDbCommand command, CPDictionary parameters)
        {
            foreach(var kvp in parameters)
            {
                var value = kvp.Value;
                var parameter = command.CreateParameter();
                // The key is used as the parameter name unchanged, so any prefix the provider
                // needs must already be part of the key.
                parameter.ParameterName = kvp.Key;
                if (value is DateTime)
                {
                    var dateValue = (DateTime)value;
                    // Only DateTime values can be rewritten by the converter; every other value is
                    // bound as it is.
                    if(dateTimeParameterValueConverter != null)
                    {
                        parameter.Value = dateTimeParameterValueConverter(dateValue);
                    }
                    else
                    {
                        parameter.Value = kvp.Value;
                    }
                }
                else
                {
                    parameter.Value = kvp.Value;
                }
                command.Parameters.Add(parameter);
            }
        }
    }
}
