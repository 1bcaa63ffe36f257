/*
 * Turns dataset query nodes into SQL text for one dialect, overriding how function calls and field
 * references are rendered. A function name is upper-cased and looked up in the dialect's function
 * table. A plain string entry becomes a named call, and an expression generator receives the
 * rendered parameters plus a parsed function node. AND and OR fall back to the base handlers, and
 * any other name is reported as unsupported. Field names are wrapped in the dialect's identifier
 * delimiter.
 */
using Infragistics.Reveal.Core.Sql;
using Infragistics.Reveal.Core.Query;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using System.Collections.Generic;

namespace Infragistics.Reveal.E2Adapter.Sql
{
    public class DefaultSqlDatasetQueryVisitor : BaseSqlDatasetQueryVisitor
    {
        private readonly SqlDialect sqlDialect;

        public DefaultSqlDatasetQueryVisitor(IDataLayerContext context, SqlDialect sqlDialect) : base(context)
        {
            this.sqlDialect = sqlDialect;
        }

        protected override string VisitFunction(DatasetQueryFunctionNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            string functionNameNormalized = node.FunctionName.ToUpperInvariant();

            // The dialect table is consulted before the AND/OR checks, so a dialect entry for AND
            // or OR takes precedence over the base handlers.
            object functionOrExpression = sqlDialect.Functions.Get(functionNameNormalized);
            if (functionOrExpression is string function)
            {
                return VisitFunctionWithName(node, stack, function, errorHandler);
            }
            else if (functionOrExpression is ISqlExpressionGenerator generator)
            {
                // The copy is taken before ProcessParameters runs, so the transformer below starts
                // from the same operand stack.
                Stack<object> params1 = NativeDataLayerUtility.CloneStack(stack);
                List<string> parameters = ProcessParameters(node, stack, errorHandler);
                // A null parameter list ends this visit with a null result.
                if (parameters == null)
                    return null;

                // so for IIF(x > 50, 'A', 'B') the stack is  e -> A -> B -> x -> 50
                E2QueryProducerVisitor transformer = new E2QueryProducerVisitor(_context);
                transformer.Visit(node, params1, errorHandler);

                parameters.Reverse(); // the generated sql will be IIF(:0, :1, :2) [obviously]

                FunctionNode fNode1 = (FunctionNode)transformer.LastNode;
                // The parameters were reversed above to match the generator's positional order.
                // Any generator that asks for type inference gets an exception, because no
                // inference helper is supplied here.
                return generator.GenerateExpression(fNode1, parameters, fNode1.Parameters, n => throw new Exception("Inference helper unavailable"));
            }
            else if (functionNameNormalized == "AND")
            {
                return VisitAnd(node, stack, errorHandler);
            }
            else if (functionNameNormalized == "OR")
            {
                return VisitOr(node, stack, errorHandler);
            }
            else
            {
                return UnsupportedFunction(node, errorHandler);
            }
        }

        protected override string VisitFieldReference(DatasetQueryFieldReferenceNode node, Stack<object> stack, DataLayerErrorBlock errorHandler)
        {
            return EngineUtility.DelimitSqlIdentifier(node.FieldName, sqlDialect.IdentifierDelimiter);
        }
    }
}
