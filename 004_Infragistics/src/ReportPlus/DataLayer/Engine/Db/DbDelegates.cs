namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
    using System.Collections.Generic;

    /// <summary>
    /// Called with the result of a record existence check.
    /// </summary>
    public delegate void DataLayerDbExistsRecordSuccessBlock(bool exists);

    /// <summary>
    /// Called with the value read from a field.
    /// </summary>
    public delegate void DataLayerDbGetFieldValueSuccessBlock(object fieldValue);

    /// <summary>
    /// Called with the values of a record.
    /// </summary>
    public delegate void DataLayerDbRecordSuccessBlock(Dictionary<string, object> values);

    /// <summary>
    /// Called with a cached object.
    /// </summary>
    public delegate void DataLayerGetCachedObjectSuccessBlock(object data);

    /// <summary>
    /// Executes an operation with an open database connection.
    /// </summary>
    [DontTranslateAttribute]
    public delegate bool ExecuteWithConnectionDelegate(EMSQLiteDatabaseConnection conn);
}
