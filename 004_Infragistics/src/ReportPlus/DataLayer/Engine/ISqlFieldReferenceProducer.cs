namespace Infragistics.ReportPlus.DataLayer.Engine
{
    using DataLayer.Api;
    using System;

    /// <summary>
    /// Producer interface, which is used by <see cref="SqlQueryVisitor"/>
    /// to generate SQL for the different types of queries.
    /// </summary>
    public interface ISqlFieldReferenceProducer
    {
        /// <summary>
        /// Returns the SQL fragment that references the named field. Resolution failures are
        /// reported through the error block.
        /// </summary>
        Object FieldReferenceSql(String fieldName, DataLayerErrorBlock errorBlock);
    }
}
