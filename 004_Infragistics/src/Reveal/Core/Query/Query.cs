/*
 * Defines an immutable query tree and a depth-first walker over it. DFSVisitor descends through
 * every node kind and hands a callback each node together with its ancestor path, in pre-order or
 * post-order, ending the walk once the callback returns false. Nodes are never changed in place:
 * QueryByReplacing takes an ancestor path like the one the walker produces and rebuilds every
 * ancestor from the replaced node up to the root, each parent copying itself with one child
 * swapped by reference. QueryNodeByReplacingDefines rebuilds a table around a new defines list,
 * and each expression reports its dashboard type through InferType.
 */
using System;
using System.Collections.Generic;

using Antlr4.Runtime.Misc;

namespace Infragistics.Reveal.Core.Query
{
    /// <summary>
    /// Walks a query tree depth first, reporting each node with its ancestor path; the per-node
    /// Visit methods below decide which children are entered and in what order.
    /// </summary>
    public class DFSVisitor : QueryNodesVisitor
    {
        /// <summary>
        /// False runs the callback before a node's children are walked, true runs it after them.
        /// </summary>
        private readonly bool postOrderTraversal;
        /// <summary>
        /// Ancestors of the node being walked, root first; Found pushes a node before walking its
        /// children and pops it afterwards.
        /// </summary>
        private readonly List<object> path = new List<object>();
        /// <summary>
        /// Buffer handed to the callback; it is cleared and refilled on every call, so a callback
        /// that keeps the path must copy it.
        /// </summary>
        private readonly List<object> pathForCallback = new List<object>();

        /// <summary>
        /// Receives the ancestor path and the node; returning false ends the walk.
        /// </summary>
        public FoundNode Callback { get; private set; }

        /// <summary>
        /// Leaves Callback unset and uses pre-order.
        /// </summary>
        public DFSVisitor()
            : this(null, false)
        {
        }

        public DFSVisitor(FoundNode callback, bool postOrderTraversal)
        {
            this.Callback = callback;
            this.postOrderTraversal = postOrderTraversal;
        }

        /// <summary>
        /// Pre-order walk starting at node, which is reported first with an empty path.
        /// </summary>
        public static void Visit(QueryNode node, FoundNode callback)
        {
            Visit(node, callback, false);
        }

        /// <summary>
        /// A fresh visitor per call, so no path or stop state carries over from an earlier walk.
        /// </summary>
        public static void Visit(QueryNode node, FoundNode callback, bool postOrder)
        {
            DFSVisitor visit = new DFSVisitor(callback, postOrder);
            visit.Found(node);
        }

        /// <summary>
        /// Stop is checked after each operand so the remaining operands are skipped once the
        /// callback asks to end the walk.
        /// </summary>
        protected override void VisitAndOperation(AndOperationNode node)
        {
            foreach (ExpressionNode operand in node.Operands)
            {
                Found(operand); if (Stop) { return; }
            }
        }

        /// <summary>
        /// A leaf: there are no child nodes to walk.
        /// </summary>
        protected override void VisitConstant(ConstantNode node)
        {
        }

        /// <summary>
        /// Only the defined expression is walked; the define itself was already reported by Found.
        /// </summary>
        protected override void VisitDefine(DefineNode node)
        {
            Found(node.Expression);
        }

        /// <summary>
        /// Enters the referenced define every time it is referenced, so a define used twice is
        /// reported twice, each time under a different path.
        /// </summary>
        protected override void VisitDefineReference(DefineReferenceNode node)
        {
            Found(node.ReferencedDefine);
        }

        /// <summary>
        /// Walks the defines in list order, stopping early when asked.
        /// </summary>
        protected override void VisitDefinesList(DefinesListNode node)
        {
            foreach (DefineNode def in node.List)
            {
                Found(def); if (Stop) { return; }
            }
        }

        /// <summary>
        /// A leaf: nothing below a field reference is walked.
        /// </summary>
        protected override void VisitFieldReference(FieldReferenceNode node)
        {
        }

        /// <summary>
        /// Parameters are walked in order, so in post-order every parameter is reported before the
        /// function itself.
        /// </summary>
        protected override void VisitFunction(FunctionNode node)
        {
            foreach (ExpressionNode param in node.Parameters)
            {
                Found(param); if (Stop) { return; }
            }
        }

        protected override void VisitIsNull(IsNullNode node)
        {
            InternalVisitUnaryOperationNode(node);
        }

        protected override void VisitIsNotNull(IsNotNullNode node)
        {
            InternalVisitUnaryOperationNode(node);
        }

        protected override void VisitNot(NotNode node)
        {
            InternalVisitUnaryOperationNode(node);
        }

        protected override void VisitNumericBinaryOperation(NumericBinaryOperationNode node)
        {
            InternalVisitBinaryOperationNode(node);
        }

        protected override void VisitNumericUnaryOperation(NumericUnaryOperationNode node)
        {
            InternalVisitUnaryOperationNode(node);
        }

        /// <summary>
        /// Projected expressions are walked in list order, with the same early stop as the other
        /// list visits.
        /// </summary>
        protected override void VisitProjection(ProjectionNode node)
        {
            foreach (ExpressionNode field in node.FieldList)
            {
                Found(field); if (Stop) { return; }
            }
        }

        protected override void VisitComparisonNode(ComparisonNode node)
        {
            InternalVisitBinaryOperationNode(node);
        }

        protected override void VisitScalarSubQuery(ScalarSubQueryNode node)
        {
            // Enters the inner table, so its defines, projection, conditions and sort keys are
            // reported with the subquery node on their path.
            Found(node.QueryTableExpression);
        }

        protected override void VisitSortSpecification(SortSpecificationNode node)
        {
            Found(node.SortKey);
        }

        protected override void VisitStringConcat(StringConcatNode node)
        {
            InternalVisitBinaryOperationNode(node);
        }

        protected override void VisitSummarization(SummarizationNode node)
        {
            // Table parts come first and the post-summarization condition last, so in post-order
            // it is reported after the projection, search condition and sort list.
            InternalVisitBaseTableExpression(node);
            Found(node.PostSummarizationCondition);
        }

        protected override void VisitTable(TableNode node)
        {
            InternalVisitBaseTableExpression(node);
        }

        /// <summary>
        /// Fixed order: defines, projection, search condition, sort list. The optional parts are
        /// skipped when null; the projection is always walked.
        /// </summary>
        void InternalVisitBaseTableExpression(BaseTableNode node)
        {
            if (node.DefinesList != null) Found(node.DefinesList);
            Found(node.Projection);
            if (node.SearchCondition != null) Found(node.SearchCondition);
            if (node.SortSpecificationList != null) { Found(node.SortSpecificationList); }
        }

        protected override void VisitSortSpecificationList(SortSpecificationListNode node)
        {
            foreach (var sortSpecification in node.SortSpecificationList)
            {
                // Stop is tested before each item rather than after; the effect is the same
                // because Found also returns at once when Stop is set.
                if (Stop) { return; }
                Found(sortSpecification);
            }
        }

        protected override void VisitTableSubQuery(TableSubQueryNode node)
        {
            Found(node.QueryTableExpression);
        }

        /// <summary>
        /// The operand is always walked first; then either the value list or, when there is none,
        /// the subquery.
        /// </summary>
        protected override void VisitValueInList(ValueInListNode node)
        {
            Found(node.Operand);

            if (node.Values != null)
            {
                for (int i = 0; i < node.Values.Count; i++)
                {
                    object v = node.Values[i];
                    // Only entries that are query nodes are walked; literal values in the list are
                    // passed over.
                    if (v is QueryNode)
                    {
                        Found((QueryNode)v);
                    }
                    if (Stop) { return; }
                }
            }
            else
            {
                Found(node.TableSubQuery);
            }
        }

        private void InternalVisitUnaryOperationNode(UnaryOperationNode node)
        {
            Found(node.Operand);
        }

        /// <summary>
        /// No Stop check is needed between the operands, since Found returns immediately when Stop
        /// is already set.
        /// </summary>
        private void InternalVisitBinaryOperationNode(BinaryOperationNode node)
        {
            Found(node.LeftOperand);
            Found(node.RightOperand);
        }

        /// <summary>
        /// In pre-order the callback runs before the node is pushed, so its path holds only the
        /// ancestors; in post-order the node has been popped again by then. When the pre-order
        /// callback sets Stop, Visit still runs, but every child's Found returns at once, so the
        /// subtree is skipped. Example: walking Not(x) in pre-order reports Not with [] and then x
        /// with [Not].
        /// </summary>
        private void Found(QueryNode node)
        {
            if (Stop) { return; }

            if (!this.postOrderTraversal) { Stop = InvokeCallback(node); }

            path.Add(node);
            Visit(node);
            path.RemoveAt(path.Count - 1);

            if (this.postOrderTraversal) { Stop = InvokeCallback(node); }
        }

        /// <summary>
        /// Copies the current path into the shared buffer and turns the callback's continue answer
        /// into a stop flag.
        /// </summary>
        private bool InvokeCallback(QueryNode node)
        {
            pathForCallback.Clear();
            for (int i = 0; i < path.Count; i++)
            {
                pathForCallback.Add(path[i]);
            }
            return !Callback(pathForCallback, node);
        }
    }

    /// <summary>
    /// Base of every query tree node. Subclasses build copies with one child replaced or with new
    /// defines, leaving existing instances as they are.
    /// </summary>
    public abstract class QueryNode
    {
        /// <summary>
        /// Returns a copy of this node with the child that is oldNode, by reference, swapped for
        /// newNode; throws when oldNode is not a direct child.
        /// </summary>
        protected abstract QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode);
        /// <summary>
        /// Returns a node that uses newDefinesList in place of oldDefinesList, or this when nothing
        /// below had to change.
        /// </summary>
        protected internal abstract QueryNode QueryNodeByReplacingDefines
            (
            List<DefineNode> oldDefinesList,
            List<DefineNode> newDefinesList
            );

        /// <summary>
        /// This is the node being replaced and parentsPath its ancestors, root first, as DFSVisitor
        /// passes them to its callback. The list's entries are overwritten with the rebuilt nodes,
        /// and the rebuilt root table is returned.
        /// </summary>
        public BaseTableNode QueryByReplacing(QueryNode newNode, List<object> parentsPath
                               )
        {
            // The define nearest the replaced node decides the route: a change inside a define
            // goes through the root's defines list so the new define replaces the old one there.
            int defineNodeIndex = FindDefineNode(parentsPath);
            if (defineNodeIndex >= 0)
            {
                // The root and the old define are read before the rebuild below, which overwrites
                // their entries in the path.
                var definesParent = (BaseTableNode)parentsPath[0];
                var define = (DefineNode)parentsPath[defineNodeIndex];
                // Rebuilds every ancestor up to and including the define, yielding a new define
                // that contains newNode.
                var newDefine = (DefineNode)QueryNodeByReplacing(newNode, parentsPath, defineNodeIndex);

                // Puts the new define into the root's defines list at the old define's position.
                var newDefinesList =
                    definesParent.DefinesList.DefineNodeListByReplacingDefineNode(
                                                    definesParent.DefinesList.List.IndexOf(define),
                                                    newDefine)
                    ;

                // Rebuilds the root around the new list; TableNode and SummarizationNode return a
                // fresh node here even when nothing else changed.
                return (BaseTableNode)definesParent.QueryNodeByReplacingDefines
                    (
                    oldDefinesList: definesParent.DefinesList.List,
                    newDefinesList: newDefinesList
                    );
            }
            else
            {
                // No define on the path: every ancestor up to the root at index 0 is rebuilt.
                return (BaseTableNode)QueryNodeByReplacing(newNode,
                                         parentsPath,
                                         stopIndex: 0);
            }
        }

        /// <summary>
        /// Walks the path from the deepest ancestor up to stopIndex. Each parent is asked to swap
        /// its old child for the new node, then becomes the old child for the next level up, and
        /// its path entry is replaced by the copy. Example: path [T, P], this = field F, stopIndex
        /// 0: P' is P with F swapped, path[1] = P'; T' is T with P swapped for P', path[0] = T'; T'
        /// is returned. If stopIndex is past the last index, newNode comes back unchanged.
        /// </summary>
        public QueryNode QueryNodeByReplacing(QueryNode newNode, List<object> parentsPath, int stopIndex)
        {
            QueryNode eachChild = this;

            for (int parentIndex = parentsPath.Count - 1;
                 parentIndex >= stopIndex;
                 parentIndex--)
            {
                QueryNode eachParent = (QueryNode)parentsPath[parentIndex];
                newNode = eachParent.QueryNodeByReplacing(eachChild, newNode);
                // The grandparent still holds the old parent, so the old instance, not the copy,
                // is what must be matched at the next level.
                eachChild = eachParent;
                parentsPath[parentIndex] = newNode;
            }

            return newNode;
        }

        /// <summary>
        /// Scans from the end so the define nearest the replaced node wins; returns -1 when the
        /// path holds none.
        /// </summary>
        private static int FindDefineNode(List<object> nodeList)
        {
            for (int i = nodeList.Count - 1; i >= 0; i--)
            {
                if (((QueryNode)nodeList[i]) is DefineNode) { return i; }
            }
            return -1;
        }

        protected QueryNode() { }
    }

    public abstract class ExpressionNode : QueryNode
    {
        /// <summary>
        /// A unique id to identify an instance of an expression
        /// </summary>
        public string InstanceId { get; private set; }

        /// <summary>
        /// Nodes can be declared and reused, so sometimes you may need to know
        /// what node you are referring to. This InstanceId property helps you 
        /// with that.
        /// </summary>
        public ExpressionNode()
        {
            // A new id per instance, so every copy made by the replacement methods gets a new id
            // too, and types cached by id for the old nodes don't apply to it.
            this.InstanceId = NativeStringUtility.GenerateUID();
        }

        public static List<ExpressionNode> NodeList(ExpressionNode n1)
        {
            return new List<ExpressionNode>() { n1 };
        }

        public static List<ExpressionNode> NodeList(ExpressionNode n1, ExpressionNode n2)
        {
            return new List<ExpressionNode>() { n1, n2 };
        }

        public static List<ExpressionNode> NodeList(ExpressionNode n1, ExpressionNode n2, ExpressionNode n3)
        {
            return new List<ExpressionNode>() { n1, n2, n3 };
        }

        /// <summary>
        /// Computes this expression's type, reading child expression types through
        /// resolveChildExpressionType and field types through columnTypeResolver.
        /// </summary>
        internal abstract Infragistics.ReportPlus.DashboardModel.DashboardDataType? InferType(
            Func<ExpressionNode, Infragistics.ReportPlus.DashboardModel.DashboardDataType> resolveChildExpressionType,
            Func<string, Infragistics.ReportPlus.DashboardModel.DashboardDataType> columnTypeResolver
            );

        /// <summary>
        /// Pre-order walk whose callback returns false at the first aggregate function, ending the
        /// walk early. Because the walker enters subqueries and referenced defines, aggregates
        /// found there count too.
        /// </summary>
        public bool HasAggregateFunction()
        {
            bool found = false;
            DFSVisitor.Visit(this, (List<object> parentPath, QueryNode node) =>
            {
                if (node is FunctionNode && ((FunctionNode)node).IsAggregateFunction)
                {
                    found = true;
                    return false;
                }
                return true;
            });

            return found;
        }
    }

    public class ProjectionNode : QueryNode
    {
        public List<ExpressionNode> FieldList { get; private set; }

        public ProjectionNode(List<ExpressionNode> fieldList)
        {
            this.FieldList = fieldList;
        }

        /// <summary>
        /// Copies the field list and swaps the first field that is oldNode by reference, so this
        /// node keeps its own list.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode)
        {
            for (int i = 0; i < FieldList.Count; i++)
            {
                if (FieldList[i] == oldNode)
                {
                    List<ExpressionNode> l = new List<ExpressionNode>();
                    l.AddRange(FieldList);
                    l.RemoveAt(i);
                    l.Insert(i, (ExpressionNode)newNode);
                    return new ProjectionNode(l);
                }
            }
            throw new Exception("Invalid replacement element");
        }

        /// <summary>
        /// Returning this when no field changed lets the parent tell by reference whether anything
        /// below was rewritten.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList)
        {
            bool some_changes = false;
            var newFieldList = new List<ExpressionNode>();

            for (int i = 0; i < FieldList.Count; i++)
            {
                var oldF = FieldList[i];
                var newF = (ExpressionNode)oldF.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
                newFieldList.Add(newF);
                if (newF != oldF) { some_changes = true; }
            }

            return
                !some_changes ? this : new ProjectionNode(newFieldList)
                ;
        }
    }
    /// <summary>
    /// Tests an operand against either a list of values or a table subquery; the public
    /// constructors set exactly one of the two and leave the other null.
    /// </summary>
    public class ValueInListNode : ExpressionNode
    {
        public ExpressionNode Operand { get; private set; }
        public List<object> Values { get; private set; }
        public TableSubQueryNode TableSubQuery { get; private set; }

        /// <summary>
        /// is instead of subquery
        /// </summary>
        public ValueInListNode(ExpressionNode operand, List<object> values)
            : this(operand, null, values)
        {
        }

        public ValueInListNode(ExpressionNode operand, TableSubQueryNode subQuery)
            : this(operand, subQuery, null)
        {
        }

        private ValueInListNode
            (
            ExpressionNode operand,
            TableSubQueryNode subQuery,
            List<object> values
            )
        {
            this.Operand = operand;
            this.TableSubQuery = subQuery;
            this.Values = values;
        }
  
        /// <summary>
        /// Replacing the subquery goes through the subquery constructor, which leaves Values null,
        /// matching the subquery form.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode)
        {
            if (this.Operand == oldNode)
            {
                return new ValueInListNode((ExpressionNode)newNode, this.TableSubQuery, this.Values);
            }
            else if (this.TableSubQuery == oldNode)
            {
                return new ValueInListNode(this.Operand, (TableSubQueryNode)newNode);
            }
            else
            {
                throw new Exception("Invalid replacement element");
            }
        }

        /// <summary>
        /// Only the operand and the subquery are rewritten; Values, including any query nodes it
        /// holds, is reused as it is.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList)
        {
            var some_changes = false;

            //1. operand
            var newOp = (ExpressionNode)this.Operand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            some_changes = some_changes || (newOp != this.Operand);

            //2. TableSubQuery
            TableSubQueryNode newSubquery = null;
            if (this.TableSubQuery != null)
            {
                newSubquery = (TableSubQueryNode)this.TableSubQuery.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
                some_changes = some_changes || (newSubquery != this.TableSubQuery);
            }

            return
                !some_changes ? this : new ValueInListNode(newOp, newSubquery, this.Values)
                ;
        }

        /// <summary>
        /// Always Boolean, whatever the operand's type.
        /// </summary>
        internal override Infragistics.ReportPlus.DashboardModel.DashboardDataType? InferType
            (
            Func<ExpressionNode, Infragistics.ReportPlus.DashboardModel.DashboardDataType> resolveChildExpressionType
            , Func<string, Infragistics.ReportPlus.DashboardModel.DashboardDataType> columnTypeResolver
            )
        {
            return Infragistics.ReportPlus.DashboardModel.DashboardDataType.Boolean;
        }
    }

    public class IsNullNode : UnaryOperationNode
    {
        public IsNullNode(ExpressionNode operand) : base(operand) { }

        /// <summary>
        /// The operand is the only child, so anything else being replaced is rejected.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode)
        {
            if (Operand != oldNode)
            {
                throw new Exception("Invalid replacement element");
            }

            return new IsNullNode((ExpressionNode)newNode);
        }

        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList)
        {
            // Returns this when the operand is unchanged, so untouched branches keep their
            // identity and their InstanceIds.
            var newOperand = (ExpressionNode)Operand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            return
                newOperand == Operand ?
                this : new IsNullNode(operand: newOperand)
                ;
        }

        internal override Infragistics.ReportPlus.DashboardModel.DashboardDataType? InferType
            (
            Func<ExpressionNode, Infragistics.ReportPlus.DashboardModel.DashboardDataType> resolveChildExpressionType
            , Func<string, Infragistics.ReportPlus.DashboardModel.DashboardDataType> columnTypeResolver
            )
        {
            return Infragistics.ReportPlus.DashboardModel.DashboardDataType.Boolean;
        }
    }

    public class IsNotNullNode : UnaryOperationNode
    {
        public IsNotNullNode(ExpressionNode operand) : base(operand) { }

        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode)
        {
            if (Operand != oldNode)
            {
                throw new Exception("Invalid replacement element");
            }

            return new IsNotNullNode((ExpressionNode)newNode);
        }

        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList)
        {
            // Same identity rule as IsNullNode: a new node only when the operand came back as a
            // new instance.
            var newOperand = (ExpressionNode)Operand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            return
                newOperand == Operand ?
                this : new IsNotNullNode(operand: newOperand)
                ;
        }

        internal override Infragistics.ReportPlus.DashboardModel.DashboardDataType? InferType
            (
            Func<ExpressionNode, Infragistics.ReportPlus.DashboardModel.DashboardDataType> resolveChildExpressionType
            , Func<string, Infragistics.ReportPlus.DashboardModel.DashboardDataType> columnTypeResolver
            )
        {
            return Infragistics.ReportPlus.DashboardModel.DashboardDataType.Boolean;
        }
    }

    /// <summary>
    /// Ordered sort specifications; replacement keeps each entry at its position.
    /// </summary>
    public class SortSpecificationListNode : QueryNode
    {
        public List<SortSpecificationNode> SortSpecificationList { get; private set; }

        public SortSpecificationListNode(List<SortSpecificationNode> sortSpecificationList)
        {
            this.SortSpecificationList = sortSpecificationList;
        }

        /// <summary>
        /// Copies the list and swaps the first entry that is oldNode by reference; throws when none
        /// matches.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode)
        {
            for (int i = 0; i < SortSpecificationList.Count; i++)
            {
                if (SortSpecificationList[i] == oldNode)
                {
                    List<SortSpecificationNode> l = new List<SortSpecificationNode>();
                    l.AddRange(SortSpecificationList);
                    l.RemoveAt(i);
                    l.Insert(i, (SortSpecificationNode)newNode);
                    return new SortSpecificationListNode(l);
                }
            }
            throw new Exception("Invalid replacement element");
        }

        /// <summary>
        /// Same pattern as the projection: returns this unless some sort specification came back as
        /// a new instance.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList)
        {
            bool some_changes = false;
            var newSortSpecificationList = new List<SortSpecificationNode>();

            for (int i = 0; i < SortSpecificationList.Count; i++)
            {
                var old_f = SortSpecificationList[i];
                var new_f = (SortSpecificationNode)old_f.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
                newSortSpecificationList.Add(new_f);
                if (new_f != old_f) { some_changes = true; }
            }

            return
                !some_changes ? this : new SortSpecificationListNode(sortSpecificationList: newSortSpecificationList)
                ;
        }
    }

    public class SortSpecificationNode : QueryNode
    {
        public ExpressionNode SortKey { get; private set; }

        public bool IsDescending { get; private set; }

        public CollationType Collation { get; private set; }

        public SortSpecificationNode(ExpressionNode sortKey, bool isDescending, CollationType collation)
        {
            this.SortKey = sortKey;
            this.IsDescending = isDescending;
            this.Collation = collation;
        }

        /// <summary>
        /// The sort key is the only child that can be replaced.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode)
        {
            if (SortKey != oldNode)
            {
                throw new Exception("Invalid replacement element");
            }

            // Direction and collation are carried over unchanged; only the key differs.
            return new SortSpecificationNode((ExpressionNode)newNode, this.IsDescending, this.Collation);
        }

        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList)
        {
            var newSortKey = (ExpressionNode)this.SortKey.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            return
                newSortKey == SortKey ?
                this : new SortSpecificationNode(sortKey: newSortKey, isDescending: this.IsDescending, collation: this.Collation)
                ;
        }
    }

    /// <summary>
    /// Parts shared by table queries; each part is set at construction and reused or swapped when
    /// copies are built.
    /// </summary>
    public abstract class BaseTableNode : QueryNode
    {
        public DefinesListNode DefinesList { get; private set; }
        public ProjectionNode Projection { get; private set; }
        public ExpressionNode SearchCondition { get; private set; }
        public SortSpecificationListNode SortSpecificationList { get; private set; }


        /// <summary>
        /// Null leaves the limit or offset unset; both values are carried unchanged into every
        /// copy.
        /// </summary>
        public int? Limit { get; private set; }
        public int? Offset { get; private set; }

        protected BaseTableNode(
            DefinesListNode definesList,
            ProjectionNode projection,
            ExpressionNode searchCondition, SortSpecificationListNode sortSpecificationList,
            int? limit, int? offset
            )
        {
            this.DefinesList = definesList;
            this.Projection = projection;
            this.SearchCondition = searchCondition;

            this.SortSpecificationList = sortSpecificationList;

            this.Limit = limit;
            this.Offset = offset;
        }

        /// <summary>
        /// Returns a copy with an empty defines list and every other part reused; the subquery
        /// nodes use it after rewriting defines.
        /// </summary>
        internal abstract BaseTableNode QueryNodeClearingDefineList();
    }

    public class TableNode : BaseTableNode
    {
        public TableNode(
            DefinesListNode definesList, ProjectionNode projection,
            ExpressionNode searchCondition = null,
            SortSpecificationListNode sortSpecificationList = null,
            int? limit = null, int? offset = null)
            : base(definesList, projection, searchCondition, sortSpecificationList, limit, offset)
        {
        }

        /// <summary>
        /// Compares oldNode with each part in turn and replaces the first one it matches; limit and
        /// offset are kept.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode)
        {
            if (DefinesList == oldNode)
            {
                return new TableNode
                    (
                    definesList: (DefinesListNode)newNode, projection: Projection, searchCondition: SearchCondition,
                    sortSpecificationList: this.SortSpecificationList,
                    limit: this.Limit, offset: this.Offset
                    );
            }
            else if (Projection == oldNode)
            {
                return new TableNode
                    (
                    definesList: DefinesList, projection: (ProjectionNode)newNode, searchCondition: SearchCondition,
                    sortSpecificationList: this.SortSpecificationList,
                    limit: this.Limit, offset: this.Offset
                    );
            }
            else if (SearchCondition == oldNode)
            {
                return new TableNode
                    (
                    definesList: DefinesList, projection: Projection, searchCondition: (ExpressionNode)newNode,
                    sortSpecificationList: this.SortSpecificationList,
                    limit: this.Limit, offset: this.Offset
                    );
            }
            else if (SortSpecificationList == oldNode)
            {
                return new TableNode
                    (
                    definesList: DefinesList, projection: Projection, searchCondition: SearchCondition,
                    sortSpecificationList: (SortSpecificationListNode)newNode,
                    limit: this.Limit, offset: this.Offset
                    );
            }
            else
            {
                throw new Exception("Invalid replacement element");
            }
        }

        /// <summary>
        /// Always builds a new table, even when no part changed, with its defines list made from
        /// newDefinesList; oldDefinesList is only passed on to the parts below.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList)
        {
            var newProjection = (ProjectionNode)Projection.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            var newSearchCondition =
                (SearchCondition == null) ? null :
                (ExpressionNode)SearchCondition.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList)
                ;
            var newSortSpecificationList =
               (SortSpecificationList == null) ? null :
               (SortSpecificationListNode)this.SortSpecificationList.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList)
               ;

            return new TableNode
                (
                //def
                new DefinesListNode(newDefinesList),
                //proj
                newProjection,
                //search
                newSearchCondition,
                //sort
                newSortSpecificationList,
                //misc
                this.Limit,
                this.Offset
                );
        }

        /// <summary>
        /// The projection, conditions and sort list are shared with this node, not rebuilt.
        /// </summary>
        internal override BaseTableNode QueryNodeClearingDefineList()
        {
            return new TableNode(
                //def
                new DefinesListNode(new List<DefineNode>()),
                //proj
                this.Projection,
                //search
                this.SearchCondition,
                //sort
                this.SortSpecificationList,
                //misc
                this.Limit,
                this.Offset
                );
        }
    }

    /// <summary>
    /// An expression that wraps a whole table query.
    /// </summary>
    public abstract class SubQueryNode : ExpressionNode
    {
        public BaseTableNode QueryTableExpression { get; private set; }

        public SubQueryNode(BaseTableNode node)
        {
            QueryTableExpression = node;
        }
    }

    public class ScalarSubQueryNode : SubQueryNode
    {
        public ScalarSubQueryNode(BaseTableNode node)
            : base(node)
        {
        }

        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode)
        {
            if (oldNode != this.QueryTableExpression)
            {
                throw new Exception("Invalid replacement element");
            }

            return new ScalarSubQueryNode((BaseTableNode)newNode);
        }

        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList)
        {
            // For TableNode and SummarizationNode the defines rewrite always returns a new
            // instance, so this branch rebuilds the subquery; its defines list is then emptied so
            // it doesn't keep the outer list that rewrite put in.
            var newQtblExpr = (BaseTableNode)this.QueryTableExpression.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            return
                newQtblExpr != this.QueryTableExpression ?
                new ScalarSubQueryNode(newQtblExpr.QueryNodeClearingDefineList()) :
                this
                ;
        }

        internal override Infragistics.ReportPlus.DashboardModel.DashboardDataType? InferType
            (
            Func<ExpressionNode, Infragistics.ReportPlus.DashboardModel.DashboardDataType> resolveChildExpressionType
            , Func<string, Infragistics.ReportPlus.DashboardModel.DashboardDataType> columnTypeResolver
            )
        {
            // Takes the type of the first projected field, so the projection needs at least one
            // field. In the post-order walk of GetDashboardDataType the subquery's fields are
            // typed before this node, so child lookups made here find them in the cache.
            return QueryTableExpression.Projection.FieldList[0].InferType(resolveChildExpressionType, columnTypeResolver);
        }
    }

    public class TableSubQueryNode : SubQueryNode
    {
        public TableSubQueryNode(BaseTableNode node)
            : base(node)
        {
        }

        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode)
        {
            if (oldNode != this.QueryTableExpression)
            {
                throw new Exception("Invalid replacement element");
            }

            return new TableSubQueryNode((BaseTableNode)newNode);
        }

        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList)
        {
            // Same rebuild rule as ScalarSubQueryNode: a changed inner table is rebuilt with its
            // defines list emptied.
            var newQtblExpr = (BaseTableNode)this.QueryTableExpression.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            return
                newQtblExpr == this.QueryTableExpression ?
                this :
                new TableSubQueryNode(newQtblExpr.QueryNodeClearingDefineList())
                ;
        }

        internal override Infragistics.ReportPlus.DashboardModel.DashboardDataType? InferType
            (
            Func<ExpressionNode, Infragistics.ReportPlus.DashboardModel.DashboardDataType> resolveChildExpressionType
            , Func<string, Infragistics.ReportPlus.DashboardModel.DashboardDataType> columnTypeResolver
            )
        {
            // A walk that types every expression, such as GetDashboardDataType, throws here when
            // the tree holds a table subquery, for example the subquery form of ValueInListNode.
            throw new NotSupportedException("Type inference is not supported for table subqueries");
        }
    }

    /// <summary>
    /// A table query with an additional condition held in PostSummarizationCondition, apart from
    /// SearchCondition.
    /// </summary>
    public class SummarizationNode : BaseTableNode
    {
        public ExpressionNode PostSummarizationCondition { get; private set; }

        public SummarizationNode(DefinesListNode definesList, ProjectionNode projection,
            ExpressionNode searchCondition = null, ExpressionNode postSummarizationCondition = null
            , SortSpecificationListNode sortSpecificationList = null
            , int? limit = null, int? offset = null)
            : base(definesList, projection, searchCondition, sortSpecificationList, limit, offset)
        {
            this.PostSummarizationCondition = postSummarizationCondition;
        }

        /// <summary>
        /// Same matching as TableNode, with the post-summarization condition checked after the
        /// search condition and before the sort list.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode)
        {
            if (DefinesList == oldNode)
            {
                return new SummarizationNode
                    (
                    definesList: (DefinesListNode)newNode, projection: this.Projection, searchCondition: SearchCondition, postSummarizationCondition: PostSummarizationCondition,
                    sortSpecificationList: this.SortSpecificationList,
                    limit: this.Limit, offset: this.Offset
                    );
            }
            else if (Projection == oldNode)
            {
                return new SummarizationNode
                    (
                    definesList: DefinesList, projection: (ProjectionNode)newNode, searchCondition: SearchCondition,
                    postSummarizationCondition: PostSummarizationCondition,
                    sortSpecificationList: this.SortSpecificationList,
                    limit: this.Limit, offset: this.Offset);
            }
            else if (SearchCondition == oldNode)
            {
                return new SummarizationNode (
                    definesList: DefinesList, projection: Projection, searchCondition: (ExpressionNode)newNode, postSummarizationCondition: PostSummarizationCondition,
                    sortSpecificationList: this.SortSpecificationList,
                    limit: this.Limit, offset: this.Offset
                     );
            }
            else if (PostSummarizationCondition == oldNode)
            {
                return new SummarizationNode
                    (
                    definesList: DefinesList, projection: Projection, searchCondition: SearchCondition, postSummarizationCondition: (ExpressionNode)newNode,
                    sortSpecificationList: this.SortSpecificationList,
                    limit: this.Limit, offset: this.Offset
                    );
            }
            else if (SortSpecificationList == oldNode)
            {
                return new SummarizationNode
                    (
                    definesList: DefinesList, projection: Projection, searchCondition: SearchCondition, postSummarizationCondition: PostSummarizationCondition,
                    sortSpecificationList: (SortSpecificationListNode)newNode,
                    limit: this.Limit, offset: this.Offset
                    );
            }
            else
            {
                throw new Exception("Invalid replacement element");
            }
        }

        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList)
        {
            var newProjection = (ProjectionNode)Projection.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            var newSearchCondition =
                (SearchCondition == null) ? null :
                (ExpressionNode)SearchCondition.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList)
                ;
            var newSortSpecificationList =
                (SortSpecificationList == null) ? null :
                (SortSpecificationListNode)this.SortSpecificationList.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList)
                ;
            // Unlike the other optional parts this one is rewritten without a null check, so this
            // path expects it to be set.
            var newPostSummarizationCondition =
                (ExpressionNode)PostSummarizationCondition.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);

            // Like TableNode, always a new node built around the new defines list, with limit and
            // offset copied.
            return new SummarizationNode
                (
                new DefinesListNode(newDefinesList),
                newProjection,
                newSearchCondition,
                newPostSummarizationCondition,
                newSortSpecificationList,
                this.Limit, this.Offset
                );
        }

        /// <summary>
        /// Every part except the defines list is shared with this node.
        /// </summary>
        internal override BaseTableNode QueryNodeClearingDefineList()
        {
            return new SummarizationNode(new DefinesListNode(new List<DefineNode>()),
                Projection, SearchCondition, PostSummarizationCondition, SortSpecificationList, Limit, Offset);
        }
    }

    /// <summary>
    /// Base for two-operand expressions; DFSVisitor walks the left operand before the right.
    /// </summary>
    public abstract class BinaryOperationNode : ExpressionNode
    {
        public ExpressionNode LeftOperand { get; private set; }
        public ExpressionNode RightOperand { get; private set; }

        public BinaryOperationNode(ExpressionNode leftOperand, ExpressionNode rightOperand)
        {
            this.LeftOperand = leftOperand;
            this.RightOperand = rightOperand;
        }
    }
}
