using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
    /// <summary>
    /// Base class for a class that prepares a <c>CqlSelectStatementNode</c>
    /// to be used in a <c>CqlEvaluationContext</c> linked to slqlite.
    /// </summary>
    public class SqliteCqlPreprocessor
    {
        /// <summary>
        /// Prepares thr query for use in a <c>CqlEvaluationContext</c> linked to sqlite adding
        /// the conditions when queries with <c>RIGHT JOIN</c> and <c>FULL OUTER JOIN</c> appear.
        /// </summary>
        /// <param name="node">
        /// The query.
        /// </param>
        public static CqlSelectStatementNode Preprocess(CqlSelectStatementNode node)
        {
            // Each union member may expand into several select cores, so the union list is rebuilt
            // rather than edited in place; a full outer join turns one member into two.
            List<object> unions = new List<object>();
            for (int pos = 0; pos < node.Unions.Count; pos++)
            {
                unions.AddRange(PreprocessCqlSelectCore((CqlSelectCoreNode)node.Unions[pos]));
            }
            node.Unions = unions;
            return node;
        }
        /// <summary>
        /// Prepares a <c>CqlSelectCoreNode</c> for use in a <c>CqlEvaluationContext</c> linked to 
        /// sqlite adding the conditions when queries with <c>RIGHT JOIN</c> and <c>FULL OUTER JOIN</c>
        /// appear. 
        /// </summary>
        /// <param name="node">
        /// The <c>CqlSelectCoreNode</c>. Whichever source type with inner joins 
        /// (<c>CqlTableAliasNode</c>, <c>CqlJoinSourceNode</c>).
        /// </param>
        /// <returns>
        /// The list of <c>CqlSelectCoreNode</c>; might contain more than one element only in 
        /// case of a <c>FULL OUTER JOIN</c> type source.
        /// </returns>
        protected static List<object> PreprocessCqlSelectCore(CqlSelectCoreNode node)
        {
            List<object> result = new List<object>();
            // Only the first right or full outer join is handled per pass; the converted cores are
            // preprocessed again until none remain, so a core with N such joins is rewritten N
            // times.
            JoinSourceData offendingJoinData = FirstOffendingJoinInSelectCore(node);
            if (offendingJoinData == null)
            {
                result.Add(node);
            }
            else
            {
                List<object> convertedNodes = ConvertSelectCoreToAvoidFirstOffendingJoin(node, offendingJoinData);
                for (int pos = 0; pos < convertedNodes.Count; pos++)
                {
                    // Recursion ends because every conversion removes one offending join and never
                    // adds one.
                    result.AddRange(
                        PreprocessCqlSelectCore((CqlSelectCoreNode)convertedNodes[pos]));
                }
            }
            return result;
        }
        /// <summary>
        /// <c>JoinSourceData</c> representing the first join of type
        /// <c>RIGHT JOIN</c> or <c>FULL OUTER JOIN</c> in the select
        /// core node. 
        /// </summary>
        /// <returns>
        /// <c>null</c> if there is no such joins.
        /// </returns>
        private static JoinSourceData FirstOffendingJoinInSelectCore(CqlSelectCoreNode core)
        {
            return FirstOffendingJoinInJoinSource(core.Source);
        }

        private static JoinSourceData FirstOffendingJoinInSingleSource(CqlSingleSourceNode singleSource)
        {
            // A nested join source is searched for offending joins in the same way as the top level.
            if (singleSource is CqlJoinSourceNode)
            {
                return FirstOffendingJoinInJoinSource((CqlJoinSourceNode)singleSource);
            }
            else
            {
                return null;
            }
        }

        private static JoinSourceData FirstOffendingJoinInJoinSource(CqlJoinSourceNode source)
        {
            // The leading source is searched before the join list, so nested joins on the left are
            // found first.
            JoinSourceData joinData = FirstOffendingJoinInSingleSource(source.Source);
            if (joinData != null)
            {
                return joinData;
            }
            for (int pos = 0; pos < source.Joins.Count; pos++)
            {
                CqlJoinNode join = (CqlJoinNode)source.Joins[pos];
                // A left or inner join is not offending itself, but its joined source may hold a
                // nested join that is.
                if (join.Type == CqlJoinType.Full_Outer_Join || join.Type == CqlJoinType.Right_Join)
                {
                    return new JoinSourceData(source, pos);
                }
                else
                {
                    joinData = FirstOffendingJoinInSingleSource(join.Source);
                    if (joinData != null)
                    {
                        return joinData;
                    }
                }
            }
            return null;
        }

        private static bool DefinesTableAlias(CqlTableAliasNode table, string alias)
        {
            // Alias comparison is ordinal and case sensitive through string.Equals.
            return alias.Equals(table.Alias);
        }

        private static bool DefinesTableAliasSingle(CqlSingleSourceNode ss, string alias)
        {
            if (ss is CqlJoinSourceNode)
            {
                return DefinesTableAliasJoin((CqlJoinSourceNode)ss, alias);
            }
            else
            {
                // Any single source that is not a join source is assumed to be a table alias;
                // another type would throw on this cast.
                return DefinesTableAlias((CqlTableAliasNode)ss, alias);
            }
        }

        private static bool DefinesTableAliasJoin(CqlJoinSourceNode source, string alias)
        {
            if(DefinesTableAliasSingle(source.Source, alias))
            {
                return true;
            }
            for (int pos = 0; pos < source.Joins.Count; pos++)
            {
                if (DefinesTableAliasSingle(((CqlJoinNode)source.Joins[pos]).Source, alias))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a new <c>CqlSelectCoreNode</c> with the same content as the one passed,
        /// modifying the specified join. Modified the source, the list of joins and the join condition
        /// according to the join type:
        /// <para /> <c>RIGHT JOIN</c>:
        /// Converts the one join or selects a group of joins with joinData.JoinSource.Source as base of the
        /// sources to proccess, and an extra one converting the right join part of the pocessing or the offending join
        /// to a simple left join.
        /// <para /> <c>FULL OUTER JOIN</c>:
        /// Calls <c>ConvertSelectCoreToAvoidFullOuterJoin</c> 
        /// </summary>
        /// <param name="core">
        /// The Core Node to duplicate</param>
        /// <param name="joinData">
        /// Information about the join offending.
        /// </param>
        /// <returns>
        /// Result of the operation.
        /// </returns>
        private static List<object> ConvertSelectCoreToAvoidFirstOffendingJoin(
            CqlSelectCoreNode core, JoinSourceData joinData)
        {
            // Joins that reach here are only right or full outer joins, so anything not full outer
            // is treated as a right join.
            if (((CqlJoinNode)joinData.JoinSource.Joins[joinData.JoinPosition]).Type == CqlJoinType.Full_Outer_Join)
            {
                return ConvertSelectCoreToAvoidFullOuterJoin(core);
            }
            else // CqlJoinType.Right_Join
            {
                return new List<object>() { 
                    ConvertSelectCoreToAvoidRightJoin(core, joinData)
                };
            }
        }

        /// <summary>
        /// Creates a new <c>CqlSelectCoreNode</c> with the same content as the one passed,
        /// selecting a group of joins with joinData.JoinSource.Source to base of the sources to proccess, 
        /// and an extra one converting the right join part of the pocessing or the offending join to a left join.
        /// </summary>
        /// <param name="core">
        /// The Core Node to duplicate</param>
        /// <param name="joinData">
        /// Information about the join offending.
        /// </param>
        /// <returns>
        /// Result of the operation.
        /// </returns>
        private static CqlSelectCoreNode ConvertSelectCoreToAvoidRightJoin(
            CqlSelectCoreNode core, JoinSourceData joinData)
        {
            // The right join A RIGHT JOIN B ON c becomes B LEFT JOIN A ON c: the offending join's
            // table becomes the base and everything before it becomes the left-joined side.
            CqlSelectCoreNode result = core.Clone();
            CqlJoinNode offendingJoin = 
                ((CqlJoinNode)joinData.JoinSource.Joins[joinData.JoinPosition]).Clone();
            CqlSingleSourceNode partialBaseSource;
            // With the right join first, the base is just the original leading source and needs no
            // wrapping join.
            if (joinData.JoinPosition == 0) // Right Join is first
            {
                partialBaseSource = joinData.JoinSource.Source;
            }
            else
            {
                // For joins before the offending one, e.g. A JOIN B RIGHT JOIN C, the prefix A
                // JOIN B is wrapped as one nested source so it stays grouped when C becomes the
                // base.
                CqlJoinSourceNode partialBaseSourceJoin = new CqlJoinSourceNode();
                partialBaseSourceJoin.Source = joinData.JoinSource.Source;
                partialBaseSourceJoin.Joins = new List<object>();
                for (int pos = 0; pos < joinData.JoinPosition; pos++)
                {
                    partialBaseSourceJoin.Joins.Add(
                        ((CqlJoinNode)joinData.JoinSource.Joins[pos]).Clone());
                }                
                partialBaseSource = partialBaseSourceJoin;
            }
            CqlJoinSourceNode source = FirstOffendingJoinInSelectCore(result).JoinSource;
            source.Source = offendingJoin.Source;
            List<object> joins = new List<object>();
            CqlJoinNode baseJoinExtra = new CqlJoinNode();
            baseJoinExtra.Source = partialBaseSource.Clone();
            baseJoinExtra.Type = CqlJoinType.Left_Join;
            baseJoinExtra.JoinCondition = offendingJoin.JoinCondition.Clone();
            joins.Add(baseJoinExtra);
            // Joins after the offending one are kept in order after the new left join.
            for (int pos = joinData.JoinPosition + 1; pos < joinData.JoinSource.Joins.Count; pos++)
            {
                joins.Add(
                    ((CqlJoinNode)joinData.JoinSource.Joins[pos]).Clone());
            }
            source.Joins = joins;
            return result;
        }

        /// <summary>
        /// Replaces the full outer join by a left join in clone of core and returns a list
        /// the clone and a duplicate of the core with a right join replacing the full outer join and
        /// with conditions to avoid the duplication injected into the WHERE close.
        /// </summary>
        /// <param name="core">
        /// The Core Node to duplicate</param>
        /// <returns>
        /// Result of the operation.
        /// </returns>
        private static List<object> ConvertSelectCoreToAvoidFullOuterJoin(CqlSelectCoreNode core)
        {
            // A full outer join is split into a left join half plus a right join half restricted
            // to rows where the left side found no match; the two are then combined by UNION ALL.
            CqlSelectCoreNode leftJoinCore = core.Clone();
            JoinSourceData offendingJoinDataLeftJoin = FirstOffendingJoinInSelectCore(leftJoinCore);
            ((CqlJoinNode)offendingJoinDataLeftJoin.JoinSource.Joins[offendingJoinDataLeftJoin.JoinPosition]).Type
                = CqlJoinType.Left_Join;
            CqlSelectCoreNode rightJoinCore = core.Clone();
            // The clone is searched again so the join data points into rightJoinCore, not into the
            // original core.
            JoinSourceData offendingJoinDataRightJoin = FirstOffendingJoinInSelectCore(rightJoinCore);
            CqlJoinNode offendingJoinRightJoinCore 
                = ((CqlJoinNode)offendingJoinDataRightJoin.JoinSource.Joins[offendingJoinDataRightJoin.JoinPosition]).Clone();
            offendingJoinRightJoinCore.Type = CqlJoinType.Right_Join;
            List<object> rightJoinRightWhereAttributes = new List<object>();
            for (int pos = 0; pos < offendingJoinRightJoinCore.JoinCondition.EqConditions.Count; pos++)
            {
                CqlEqConditionNode cond = (CqlEqConditionNode)offendingJoinRightJoinCore.JoinCondition.EqConditions[pos];
                CqlTableAttributeNode rightAttribute;
                // For each equality, the attribute not belonging to the right hand source is
                // taken, so the IS NULL filter tests the left side; unmatched right rows have
                // those columns null.
                if (DefinesTableAliasSingle(offendingJoinRightJoinCore.Source, 
                    cond.Attribute1.TableAlias.Alias))
                {
                    rightAttribute = cond.Attribute2;
                }
                else
                {
                    rightAttribute = cond.Attribute1;
                }
                rightJoinRightWhereAttributes.Add(rightAttribute);
            }
            // The core may have no WHERE clause yet; one is created so the IS NULL attributes have
            // a holder.
            if (rightJoinCore.Where == null)
            {
                rightJoinCore.Where = new CqlWhereNode();
            }            
            rightJoinCore.Where.IsNullConditionsAttributes.AddRange(rightJoinRightWhereAttributes);
            // The right join half is then rewritten into a left join form with the same join data.
            rightJoinCore = ConvertSelectCoreToAvoidRightJoin(rightJoinCore, offendingJoinDataRightJoin);
            return new List<object>() { leftJoinCore, rightJoinCore };
        }
    }
    /// <summary>
    /// Contains the join detected in a parent and its position in said parent list.
    /// </summary>
    class JoinSourceData
    {
        /// <summary>
        /// Parent of the join.
        /// </summary>
        public CqlJoinSourceNode JoinSource
        {
            get;
            set;
        }
        /// <summary>
        /// Join position.
        /// </summary>
        public int JoinPosition
        {
            get;
            set;
        }
        public JoinSourceData(CqlJoinSourceNode joinSource, int joinPosition):base()
        {
            this.JoinSource = joinSource;
            this.JoinPosition = joinPosition;
        }
    }
}
