/*
 * Runs dashboard queries against datasets held in SQLite by rewriting each query tree into a form
 * the SQLite dialect can express, generating SQL from it and executing that SQL on the dataset.
 * CreateLoader wraps a dataset loader so that a successful finish stores the loaded dataset in the
 * dataset cache, and FindEntry reads datasets back from that cache. RunDataQuery builds the
 * rewriter list from QueryRewriteStep, applies it until the tree stops changing, then hands the
 * SQL to the dataset. The rewriter classes each replace one unsupported function or aggregation
 * with an equivalent expression built from supported ones. StepsChainRunner runs query execution
 * steps in sequence, with each step calling back into the runner to start the next.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reveal.Core.Query;
using Infragistics.Reveal.Core.Sql;
using Infragistics.Reveal.Core;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Transformations;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.Providers.SQLite;
using System.Linq;

namespace Infragistics.Reveal.Engine
{
    /// <summary>
    /// Engine data store backed by the SQLite dialect; the loaded datasets live in the data layer's
    /// dataset cache, keyed by the identifier passed to CreateLoader and FindEntry.
    /// </summary>
    public class SqliteDataStore : IEngineDataStore
    {
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("SqliteDataStore");

        private readonly IDataLayerContext dlContext;

        public SqliteDataStore(IDataLayerContext dlContext)
        {
            this.dlContext = dlContext;
        }

        public IDataLoader CreateLoader(string identifier,
                                                     IDataLayerUserContext userContext)
        {
            // The loader is created once per call and shared with the finish callback below, which
            // reads its dataset after loading completes.
            var datasetLoader = dlContext.Dataset.GetNewDataLoader(false, true, userContext);
            // The callback runs only when the wrapped loader reports a successful finish, so a
            // partly loaded dataset is never added to the cache.
            return new SqliteDatastoreDataLoader(datasetLoader, () =>
            {
                // The value returned is whatever the error block has set by the time AddDataset
                // returns; an error reported only after that is not seen by the loader.
                ReportPlusError error = null;
                dlContext.Cache.DatasetCache.AddDataset(identifier, datasetLoader.GetDataset(), transformedDataset =>
                {
                    // Added to the cache
                }, e =>
                {
                    error = e; // The dataset didn't get added to the cache
                });

                return error;
            });
        }

        /// <summary>
        /// notOlderThan is passed straight to the cache lookup, which decides whether a stored
        /// entry is fresh enough.
        /// </summary>
        public void FindEntry(string identifier,
                                           DateTime? notOlderThan,
                                           RequestExecutionInformation executionInfo,
                                           Action<IDbDataset> handler,
                                           DataLayerErrorBlock errorHandler)
        {
            dlContext.Cache.DatasetCache.GetCachedDataset(identifier, notOlderThan, executionInfo, dataset =>
            {
                // Cached entries are TransformDataset wrappers, so the inner dataset is unwrapped
                // and cast to IDbDataset; a null (no usable entry) is passed to the handler as
                // null rather than treated as an error.
                handler(dataset != null ? (IDbDataset)((TransformDataset)dataset).Dataset : null);
            }, errorHandler);
        }

        /// <summary>
        /// The loader must already be prepared, because its prepared row's schema supplies the
        /// result metadata; the returned TaskHandle is a fresh instance on both the success and
        /// failure paths.
        /// </summary>
        public TaskHandle RunDataQuery(IDbDataset dbDataset,
                                                    BaseTableNode query,
                                                    IDataLoader loader,
                                                    List<Field> allFields,
                                                    IDataLayerRequestContext requestContext,
                                                    DataLayerSuccessBlock handler,
                                                    DataLayerErrorBlock errorHandler)
        {
            // Execute rewrite for unsupported disabilities
            CPList steps = QueryRewriteStep.GetRewriteSteps(SQLiteConnector.sqlDialect.DeriveDisabilities());
            // The disability step is listed before the optimizations step, so its rewriters come
            // first in this flattened list and win whenever both could match the same node.
            CPList rewriters = new CPList();
            foreach (QueryRewriteStep step in steps)
            {
                rewriters.AddRange(step.Rewriters);
            }

            // All rewriters are applied in one repeated pass over the tree instead of step by step
            // through a StepsChainRunner; a node created by one rewriter can therefore still be
            // rewritten by any other.
            query = QueryRewriteStep.Rewrite(dlContext.ServiceLocatorFactory.Create(dlContext, requestContext), query, new DashboardDataTypeInferenceHelper(allFields), rewriters);

            // Visit the query
            SqlGeneratorVisitor visitor = new SqlGeneratorVisitor("dataset", allFields, SQLiteConnector.sqlDialect);

            // Generation can throw on nodes the dialect cannot express even after rewriting; that
            // failure goes to errorHandler and the success handler is never called.
            try
            {
                visitor.Visit(query);
            }
            catch (Exception e)
            {
                errorHandler(new ReportPlusError("Failed to generate SQL query: " + e.Message));
                return new TaskHandle();
            }

            // The generated SQL and its bound parameters are read from the visitor only after a
            // successful visit.
            string currentExpression = visitor.CurrentExpression;
            var sqlParameters = visitor.SqlParameters;

            // Execute the query on the originating dataset
            logger.Debug("[SDS] Query: {}", currentExpression);

            // Result field metadata comes from the loader's schema, not from the SQL text, so the
            // query's result columns are expected to line up with that schema.
            DatasetMetadata metadata = EngineUtility.GetMetadataFromSchema(loader.PreparedRow.Schema);

            SqlQuery engineQuery = new SqlQuery(currentExpression, metadata.Fields);
            dbDataset.RunLoaderQuery(dlContext, requestContext, engineQuery, sqlParameters, loader, handler, errorHandler);

            return new TaskHandle();
        }
    }

    /// <summary>
    /// Decorates another loader, forwarding row loading unchanged and adding a completion hook that
    /// runs once the wrapped loader finishes successfully.
    /// </summary>
    class SqliteDatastoreDataLoader : IDataLoader
    {
        private readonly IDataLoader wrapped;
        /// <summary>
        /// Returns null when the completion work succeeded, or the error that should fail the load.
        /// </summary>
        private readonly Func<ReportPlusError> finishedCallback;

        public SqliteDatastoreDataLoader(IDataLoader wrapped, Func<ReportPlusError> finishedCallback)
        {
            this.wrapped = wrapped;
            this.finishedCallback = finishedCallback;
        }

        public IDataRow PreparedRow => wrapped.PreparedRow;

        public bool AppendRow(DataLayerErrorBlock errorHandler)
        {
            return wrapped.AppendRow(errorHandler);
        }

        public IDataLoader CreateSecondaryLoader()
        {
            throw new Exception();
        }

        /// <summary>
        /// Success here needs both the wrapped loader's finish and the callback; a callback error
        /// is sent to errorHandler and turns the result into false even though the rows were
        /// loaded.
        /// </summary>
        public bool Finished(bool moreRows, DataLayerErrorBlock errorHandler)
        {
            if (wrapped.Finished(moreRows, errorHandler))
            {
                ReportPlusError e = finishedCallback();
                if (e != null)
                {
                    errorHandler(e);
                    return false;
                }

                return true;
            }

            return false;
        }

        public void Flush()
        {
            wrapped.Flush();
        }

        public IDataset GetDataset()
        {
            return wrapped.GetDataset();
        }

        public DatasetStats GetDatasetStats()
        {
            throw new Exception();
        }

        public int GetRowCount()
        {
            return wrapped.GetRowCount();
        }

        public void MergeSecondaryLoaders(List<object> secondaryLoaders)
        {
            throw new Exception();
        }

        public IDataRow Prepare(List<TableSchemaColumn> schema,
                                             IDataLayerContext context,
                                             DataLayerErrorBlock errorHandler)
        {
            return wrapped.Prepare(schema, context, errorHandler);
        }

        /// <summary>
        /// Reports no support, so callers that check this first do not use the secondary loader
        /// members.
        /// </summary>
        public bool SupportsSecondaryLoaders()
        {
            return false;
        }
    }


    /// <summary>
    /// Runs a list of query execution steps in order, where each step decides whether to continue
    /// by calling Run again; the index is never reset, so one runner serves one pass through its
    /// list.
    /// </summary>
    class StepsChainRunner
    {
        /// <summary>
        /// Elements must implement IQueryExecutionStep; any other element causes a cast failure
        /// when its turn comes.
        /// </summary>
        private readonly List<object> steps;


        private int nextStepIndex;


        internal StepsChainRunner(List<object> steps)
        {
            this.steps = steps;
        }

        public void Run(IServiceLocator serviceLocator,
                                   BaseTableNode query,
                                   BaseDataSource dataSource,
                                   BaseDataSourceItem dataSourceItem,
                                   IDataLoader dataLoader,
                                   List<Field> allFields,
                                   DataLayerSuccessBlock handler,
                                   DataLayerErrorBlock errorHandler)
        {
            // Calling Run after the last step has run throws, so the final step must finish by
            // calling the handler rather than the chain.
            if (nextStepIndex >= steps.Count)
                throw new Exception("No more steps to execute");

            IQueryExecutionStep nextStep = (IQueryExecutionStep)steps[nextStepIndex];

            // The index advances before the step runs, because the step's own call back into Run
            // must reach the following step, not the same one.
            nextStepIndex++;

            nextStep.Run(this, serviceLocator, query, dataSource, dataSourceItem, dataLoader, allFields, handler, errorHandler);
        }
    }

    /// <summary>
    /// A query execution step holding an ordered list of IQueryRewriter objects; its static members
    /// also build the standard SQLite rewrite steps.
    /// </summary>
    class QueryRewriteStep : IQueryExecutionStep
    {
        private readonly CPList rewriters;

        public QueryRewriteStep(CPList rewriters)
        {
            this.rewriters = rewriters;
        }

        public void Run(StepsChainRunner chain,
                                   IServiceLocator serviceLocator,
                                   BaseTableNode query,
                                   BaseDataSource dataSource,
                                   BaseDataSourceItem dataSourceItem,
                                   IDataLoader dataLoader,
                                   List<Field> allFields,
                                   DataLayerSuccessBlock handler,
                                   DataLayerErrorBlock errorHandler)
        {
            // The inference helper is built from the full field list so rewriters can look up
            // field types while inspecting nodes.
            var dataTypeInferenceHelper = new DashboardDataTypeInferenceHelper(allFields);

            BaseTableNode newQuery = Rewrite(serviceLocator, query, dataTypeInferenceHelper, rewriters);

            // Continues the chain with the rewritten tree, keeping every other argument unchanged.
            chain.Run(serviceLocator, newQuery, dataSource, dataSourceItem, dataLoader, allFields, handler, errorHandler);
        }

        public CPList Rewriters => rewriters;

        /// <summary>
        /// Repeats depth-first passes until one pass makes no change; every successful rewrite
        /// yields a new tree and the next pass starts again from its root.
        /// </summary>
        public static BaseTableNode Rewrite(IServiceLocator serviceLocator,
                                                         BaseTableNode query,
                                                         DashboardDataTypeInferenceHelper dataTypeInferenceHelper,
                                                         CPList rewriters)
        {
            BaseTableNode newQuery = query;
            do
            {
                bool rewritten = false;
                // The callback returns false as soon as a node is rewritten, since the tree it was
                // walking has been replaced; returning true moves on to the next node.
                DFSVisitor.Visit(newQuery, delegate (List<object> parentPath, QueryNode node)
                {
                    // Rewriters are tried in list order and the first that returns a tree is used,
                    // so earlier entries take priority at each node.
                    for (int i = 0; i < rewriters.Count; i++)
                    {
                        BaseTableNode rewrittenNode = ((IQueryRewriter)rewriters[i]).Rewrite(serviceLocator, parentPath, node, dataTypeInferenceHelper);
                        if (rewrittenNode != null)
                        {
                            rewritten = true;
                            newQuery = rewrittenNode;
                            return false;
                        }
                    }

                    return true;
                });

                // A pass with no rewrite ends the loop; a rewriter whose output it matches again
                // would keep this loop running without end.
                if (!rewritten)
                    break;
            } while (true);

            return newQuery;
        }

        /// <summary>
        /// Optimizations are applied regardless of dialect disabilities.
        /// </summary>
        private static QueryRewriteStep CreateForOptimizations()
        {
            CPList rewriters = new CPList();
            rewriters.Add(new SingleValueInListRewriter());

            return new QueryRewriteStep(rewriters);
        }

        /// <summary>
        /// Only disabilities present in the dictionary get a rewriter, and each one handled is
        /// removed from it, so the caller's dictionary ends up holding just the ones with no
        /// rewrite here.
        /// </summary>
        private static QueryRewriteStep CreateForDisabilities(CPDictionary remainingDisabilities)
        {
            CPList rewriteList = new CPList();

            // Variance is rewritten as the square of the standard deviation over the same
            // argument.
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Disabilities.AggregationTypeDisability(DashboardAggregationType.Variance), () => new VarianceToSquaredStdRewriter());
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Disabilities.AggregationTypeDisability(DashboardAggregationType.CountNonEmpty), () => new CountNonEmptyRewriter());
            // FYEAR2 and FYEAR are separate keys handled by one class; the flag selects the plain
            // numeric year or the version prefixed with "FY ".
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Functions.FYEAR2, () => new FYearRewriter(false));
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Functions.FYEAR, () => new FYearRewriter(true));
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Functions.FQUARTER, () => new FQuarterRewriter());
            // NOW and TODAY are replaced by constants read from the data layer context's clock at
            // rewrite time, so the SQL carries a fixed value instead of a call.
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Functions.NOW, () => new FunctionRewriterDelegate(Functions.NOW, (sl, pp, node, ih) => new ConstantNode(((IDataLayerContext)sl.GetService(typeof(IDataLayerContext))).DateTime.UtcNow) as QueryNode));
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Functions.TODAY, () => new FunctionRewriterDelegate(Functions.TODAY, (sl, pp, node, ih) => new ConstantNode(((IDataLayerContext)sl.GetService(typeof(IDataLayerContext))).DateTime.UtcToday) as QueryNode));
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Functions.EMPTY, () => new FixedValueFunctionRewriter(Functions.EMPTY, () => null));
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Functions.FMONTH2, () => new FMonthRewriter());
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Functions.QUARTER, () => new QuarterRewriter());
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Functions.CURRENTTIMEZONE, () => new CurrentTimeZoneRewriter());
            // End of month is month start plus one month minus one day; for 2024-02-10 the
            // truncation gives 2024-02-01, plus one month gives 2024-03-01 and minus one day gives
            // 2024-02-29.
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Functions.ENDOFMONTH, () => { return new FunctionRewriter(Functions.ENDOFMONTH, (node) => new FunctionNode(Functions.DATEADD,
                                                                                                                                                                            new FunctionNode(Functions.DATEADD, FunctionNode.DateTrunc(DashboardDateAggregationType.Month, ((FunctionNode)node).Parameters[0]), 
                                                                                                                                                                                                                new ConstantNode("month"), 
                                                                                                                                                                                                                new ConstantNode(1)), 
                                                                                                                                                                            new ConstantNode("day"), 
                                                                                                                                                                            new ConstantNode(-1))); });
            EnsureDisabilityHandling(remainingDisabilities, rewriteList, Disabilities.NoCaseCollation, () => new NoCollationSortNodeRewriter());

            return new QueryRewriteStep(rewriteList);
        }

        /// <summary>
        /// Returns the disability step first and the optimizations step second; RunDataQuery
        /// depends on this order for rewriter priority, and the call removes handled disabilities
        /// from the dictionary passed in.
        /// </summary>
        public static CPList GetRewriteSteps(CPDictionary remainingDisabilities)
        {
            var unsupportedFunctionsRewriter = CreateForDisabilities(remainingDisabilities);
            var optimizationsRewriter = CreateForOptimizations();

            var rewriteSteps = new CPList { unsupportedFunctionsRewriter, optimizationsRewriter };

            return rewriteSteps;
        }

        private static void EnsureDisabilityHandling(CPDictionary remainingDisabilities,
                                                             CPList rewriteList,
                                                             string disability,
                                                             ObjectExecutionBlock rewriterFactory)
        {
            // The factory runs only when the disability is present, so no rewriter is created for
            // one the dialect supports.
            if (remainingDisabilities.ContainsKey(disability))
            {
                remainingDisabilities.Remove(disability);
                rewriteList.Add(rewriterFactory());
            }
        }
    }

    /// <summary>
    /// Adapts a delegate into a rewriter for one named function; the delegate returns the
    /// replacement node, or null to leave the node unchanged.
    /// </summary>
    class FunctionRewriterDelegate : IQueryRewriter
    {
        private readonly string functionName;
        private readonly Func<IServiceLocator, List<object>, QueryNode, DashboardDataTypeInferenceHelper, QueryNode> rewriter;

        internal FunctionRewriterDelegate(string functionName, Func<IServiceLocator, List<object>, QueryNode, DashboardDataTypeInferenceHelper, QueryNode> rewriter)
        {
            this.functionName = functionName;
            this.rewriter = rewriter;
        }

        public BaseTableNode Rewrite(IServiceLocator serviceLocator,
                                                  List<object> parentPath,
                                                  QueryNode node,
                                                  DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            // Matching is by exact function name on FunctionNode only; any other node type is
            // skipped.
            if (node is FunctionNode && ((FunctionNode)node).FunctionName == functionName)
            {
                QueryNode replacement = rewriter(serviceLocator, parentPath, node, dataTypeInferenceHelper);
                // A null replacement means no rewrite, so Rewrite returns null and the outer loop
                // does not count a change.
                if (replacement != null)
                    return node.QueryByReplacing(replacement, parentPath);
            }

            return null;
        }
    }

    class VarianceToSquaredStdRewriter : IQueryRewriter
    {
        public BaseTableNode Rewrite(IServiceLocator serviceLocator,
                                                  List<object> path,
                                                  QueryNode node,
                                                  DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            if (node is FunctionNode && ((FunctionNode)node).FunctionName == Functions.AGG_VARIANCE)
            {
                FunctionNode varianceNode = (FunctionNode)node;
                // Squaring the standard deviation keeps whichever kind of standard deviation
                // AGG_STD_DEV computes; both steps must use the same sample or population
                // definition for the results to agree.
                return node.QueryByReplacing(new NumericBinaryOperationNode(NumericOperator.Exponentiation, new FunctionNode(Functions.AGG_STD_DEV, varianceNode.Parameters[0]), new ConstantNode(2)), path);
            }

            return null;
        }
    }

    class CountNonEmptyRewriter : IQueryRewriter
    {
        public BaseTableNode Rewrite(IServiceLocator serviceLocator,
                                                  List<object> path,
                                                  QueryNode node,
                                                  DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            if (node is FunctionNode && ((FunctionNode)node).FunctionName == Functions.AGG_COUNT_NON_EMPTY)
            {
                FunctionNode countNonEmptyNode = (FunctionNode)node;
                // Counts non-empty values as a sum of ones: each null adds 0 and every other value
                // adds 1, so [5, null, 7] gives 2.
                return countNonEmptyNode.QueryByReplacing(new FunctionNode(Functions.AGG_SUM, 
                                                                           new FunctionNode(Functions.IF, 
                                                                                            new IsNullNode(countNonEmptyNode.Parameters[0]), 
                                                                                            new ConstantNode(0), 
                                                                                            new ConstantNode(1))), path);
            }

            return null;
        }
    }

    class FYearRewriter : IQueryRewriter
    {
        private readonly bool formatted;

        public FYearRewriter(bool formatted)
        {
            this.formatted = formatted;
        }

        public BaseTableNode Rewrite(IServiceLocator serviceLocator,
                                                  List<object> parentPath,
                                                  QueryNode node,
                                                  DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            // Each instance rewrites only the function matching its flag, so two instances are
            // needed to cover both fiscal year variants.
            string fyearFunctionName = formatted ? Functions.FYEAR : Functions.FYEAR2;
            if (node is FunctionNode && ((FunctionNode)node).FunctionName == fyearFunctionName)
            {
                FunctionNode fyearNode = (FunctionNode)node;
                ExpressionNode dateParameter = fyearNode.Parameters[0];
                // The second parameter is the month in which the fiscal year starts.
                ExpressionNode fyearMonthParameter = fyearNode.Parameters[1];
                // The fiscal year is the calendar year plus 1 once the month reaches the start
                // month; with start month 7, August 2023 gives 2023 + 1 = 2024 and March 2023
                // gives 2023 + 0 = 2023.
                ExpressionNode replacement = new NumericBinaryOperationNode(NumericOperator.Addition, new FunctionNode(Functions.YEAR, dateParameter),
                                                                            new FunctionNode(Functions.IF, new ComparisonNode(ComparisonOperator.GreaterThanOrEqual,
                                                                                                                                 new FunctionNode(Functions.MONTH, dateParameter), 
                                                                                                                                 fyearMonthParameter),
                                                                                             new ConstantNode(1),
                                                                                             new ConstantNode(0)));

                if (formatted)
                {
                    // With formatting, the result is a string such as "FY 2024" rather than a
                    // number.
                    replacement = new StringConcatNode(new ConstantNode("FY "), replacement);
                }

                return fyearNode.QueryByReplacing(replacement, parentPath);
            }

            return null;
        }
    }

    class FMonthRewriter : IQueryRewriter
    {
        public BaseTableNode Rewrite(IServiceLocator serviceLocator,
                                                  List<object> parentPath,
                                                  QueryNode node,
                                                  DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            if (node is FunctionNode && ((FunctionNode)node).FunctionName == Functions.FMONTH2)
            {
                FunctionNode fmonthNode = (FunctionNode)node;
                ExpressionNode dateParameter = fmonthNode.Parameters[0];
                ExpressionNode fyearMonthParameter = fmonthNode.Parameters[1];

                // Fiscal month is ((month - start + 12) mod 12) + 1, where adding 12 keeps the
                // operand non-negative; with start 7, August gives (8 - 7 + 12) mod 12 + 1 = 2 and
                // March gives (3 - 7 + 12) mod 12 + 1 = 9.
                return fmonthNode.QueryByReplacing(new NumericBinaryOperationNode(
                    NumericOperator.Addition,
                    new FunctionNode(Functions.MOD,
                        new NumericBinaryOperationNode(
                            NumericOperator.Addition,
                            new NumericBinaryOperationNode(NumericOperator.Subtraction,
                                new FunctionNode(Functions.MONTH, dateParameter), fyearMonthParameter), new ConstantNode(12)),
                        new ConstantNode(12)),
                    new ConstantNode(1)
                ), parentPath);
            }

            return null;
        }
    }

    class QuarterRewriter : IQueryRewriter
    {
        public BaseTableNode Rewrite(IServiceLocator serviceLocator,
                                                  List<object> parentPath,
                                                  QueryNode node,
                                                  DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            if (node is FunctionNode && ((FunctionNode)node).FunctionName == Functions.QUARTER)
            {
                FunctionNode quarterNode = (FunctionNode)node;
                ExpressionNode dateParameter = quarterNode.Parameters[0];
                // The calendar quarter comes from the calendar month through the shared formula
                // below.
                ExpressionNode replacement = MonthQuarterExpression(new FunctionNode(Functions.MONTH, dateParameter));

                return quarterNode.QueryByReplacing(replacement, parentPath);
            }

            return null;
        }

        /// <summary>
        /// Maps a month from 1 to 12 onto a quarter from 1 to 4 as 1 + TRUNC((month - 1) / 3);
        /// month 8 gives 1 + TRUNC(7 / 3) = 3 and month 12 gives 1 + TRUNC(11 / 3) = 4.
        /// </summary>
        internal static ExpressionNode MonthQuarterExpression(ExpressionNode monthExpression)
        {
            return new NumericBinaryOperationNode(NumericOperator.Addition, new ConstantNode(1), 
                        new FunctionNode(Functions.TRUNC, 
                                new NumericBinaryOperationNode(
                                        NumericOperator.Division,
                                        new NumericBinaryOperationNode(NumericOperator.Subtraction, monthExpression, new ConstantNode(1)), 
                                        new ConstantNode(3))));
        }
    }

    class FQuarterRewriter : IQueryRewriter
    {
        public BaseTableNode Rewrite(IServiceLocator serviceLocator,
                                                  List<object> parentPath,
                                                  QueryNode node,
                                                  DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            if (node is FunctionNode && ((FunctionNode)node).FunctionName == Functions.FQUARTER)
            {
                FunctionNode quarterNode = (FunctionNode)node;
                ExpressionNode dateParameter = quarterNode.Parameters[0];
                ExpressionNode fyearMonthParameter = quarterNode.Parameters[1];
                // Builds the fiscal quarter from an FMONTH2 call, which the outer loop rewrites
                // again only when FMONTH2 is also listed as a disability; with start 7, August is
                // fiscal month 2 and so fiscal quarter 1.
                ExpressionNode replacement = QuarterRewriter.MonthQuarterExpression(new FunctionNode(Functions.FMONTH2, dateParameter, fyearMonthParameter));

                return quarterNode.QueryByReplacing(replacement, parentPath);
            }

            return null;
        }
    }
}
