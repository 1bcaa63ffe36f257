using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Api.Dataset
{

    /// <summary>
    /// A parsed dataset query kept as node lists; the lists are stored as given, not copied.
    /// </summary>
    public class DatasetQuery
    {
        /// <summary>
        /// The lists are typed as Object, so their elements can be of any type; the node classes
        /// below are the ones declared for them.
        /// </summary>
        public List<Object> SelectNodes { get; private set; }
        public List<Object> ConditionNodes { get; private set; }
        public List<DatasetField> ResultFields { get; private set; }

        public DatasetQuery(List<Object> selectNodeList, List<Object> conditionNodeList, List<DatasetField> fields)
        {
            this.SelectNodes = selectNodeList;
            this.ConditionNodes = conditionNodeList;
            this.ResultFields = fields;
        }
    }

    /// <summary>
    /// Marker base type for the query node kinds; it has no members of its own.
    /// </summary>
    public abstract class DatasetQueryNode { }

    public class DatasetQueryAggregationNode : DatasetQueryNode
    {
        /// <summary>
        /// The aggregation function name is kept exactly as given, without validation.
        /// </summary>
        public string Function { get; private set; }

        public DatasetQueryAggregationNode(String functionName)
        {
            this.Function = functionName;
        }
    }


    /// <summary>
    /// Represents a node in an operation.
    /// </summary>    
    public class DatasetQueryBinaryOperationNode : DatasetQueryNode
    {
        /// <summary>
        /// Supported operations on datasets. <br/>
        /// +: and operation <br/>
        /// |: or  operation <br/>
        /// </summary>
        public string Operation { get; private set; }

        public DatasetQueryBinaryOperationNode(String operation)
        {
            this.Operation = operation;
        }
    }

    /// <summary>
    /// Represents a node for unary operations such as unary minus or logical NOT.
    /// </summary>    
    public class DatasetQueryUnaryOperationNode : DatasetQueryNode
    {
        /// <summary>
        /// Supported unary operations: <br/>
        /// ~: not operation <br/>
        /// -: unary minus operation <br/>
        /// </summary>
        public string Operation { get; private set; }

        public DatasetQueryUnaryOperationNode(String operation)
        {
            this.Operation = operation;
        }
    }

    /// <summary>
    /// Represents a reference to a field of a record set.
    /// </summary>
    public class DatasetQueryFieldReferenceNode : DatasetQueryNode
    {
        /// <summary>
        /// The name of the referenced field in a record set.
        /// </summary>    
        public string FieldName { get; private set; }

        public DatasetQueryFieldReferenceNode(String field)
        {
            this.FieldName = field;
        }
    }

    /// <summary>
    /// Represents a constant value (number or string).
    /// </summary>    
    public class DatasetQueryConstantNode : DatasetQueryNode
    {
        /// <summary>
        ///  String representation of the value
        /// </summary>
        public String StringValue { get; private set; }

        /// <summary>
        /// Value holds the typed constant, and StringValue holds its text form as given.
        /// </summary>
        public Object Value { get; private set; }

        public DatasetQueryConstantNode(String stringValue, Object v)
        {
            this.StringValue = stringValue;
            this.Value = v;
        }
    }

    /// <summary>
    /// Represents a function call
    /// </summary>    
    public class DatasetQueryFunctionNode : DatasetQueryNode
    {
        /// <summary>
        /// Name of the function to be called
        /// </summary>    
        public string FunctionName { get; private set; }
        /// <summary>
        /// The number of arguments that the call takes, kept as given and not checked here.
        /// </summary>
        public int ParameterCount { get; private set; }

        public DatasetQueryFunctionNode(String function, int paramCount)
        {
            this.FunctionName = function;
            this.ParameterCount = paramCount;
        }
    }
}
