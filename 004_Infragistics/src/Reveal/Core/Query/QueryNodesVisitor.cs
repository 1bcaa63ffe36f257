/*
 * Base class for walks over the query tree. Visit checks the runtime type of a node and forwards
 * it to the matching abstract method, which each subclass implements. Visit does not descend into
 * children itself; a subclass recurses by calling Visit on child nodes. Once Stop is set, every
 * later Visit call returns at once, which lets a subclass end a walk early.
 */
using System;

namespace Infragistics.Reveal.Core.Query {
    public abstract class QueryNodesVisitor {
        /// <summary>
        /// Read only at the start of Visit. Once it is set, calls already running carry on, but no
        /// new node is dispatched until it is cleared.
        /// </summary>
        protected bool Stop {
            get; set;
        }

        /// <summary>
        /// Throws a plain Exception with a fixed message, not a NotImplementedException, so a
        /// handler that catches only the latter will not see it.
        /// </summary>
        protected static void ThrowNotImplementedException() {
            throw new Exception("Not implemented");
        }

        protected QueryNodesVisitor() {
        }

        /// <summary>
        /// There is one hook per node kind, and a concrete subclass must implement every one of
        /// them, even for kinds it never expects to meet.
        /// </summary>
        protected abstract void VisitDefineReference(DefineReferenceNode node);

        protected abstract void VisitDefine(DefineNode node);

        protected abstract void VisitDefinesList(DefinesListNode node);

        protected abstract void VisitNot(NotNode node);

        protected abstract void VisitStringConcat(StringConcatNode node);

        protected abstract void VisitNumericUnaryOperation(NumericUnaryOperationNode node);

        protected abstract void VisitNumericBinaryOperation(NumericBinaryOperationNode node);

        protected abstract void VisitAndOperation(AndOperationNode node);

        protected abstract void VisitTable(TableNode node);

        protected abstract void VisitFunction(FunctionNode node);

        protected abstract void VisitConstant(ConstantNode node);

        protected abstract void VisitFieldReference(FieldReferenceNode node);

        protected abstract void VisitComparisonNode(ComparisonNode node);

        protected abstract void VisitProjection(ProjectionNode node);

        protected abstract void VisitValueInList(ValueInListNode node);

        protected abstract void VisitIsNull(IsNullNode node);

        protected abstract void VisitIsNotNull(IsNotNullNode node);

        protected abstract void VisitSortSpecification(SortSpecificationNode node);

        protected abstract void VisitSortSpecificationList(SortSpecificationListNode node);

        protected abstract void VisitSummarization(SummarizationNode node);

        protected abstract void VisitTableSubQuery(TableSubQueryNode node);

        protected abstract void VisitScalarSubQuery(ScalarSubQueryNode node);

        /// <summary>
        /// Type tests with "is" also match subclasses, so the first matching branch wins; a node
        /// type that derives from one already listed must be tested before its base. A null node
        /// fails every test and ends in the exception.
        /// </summary>
        public void Visit(QueryNode node) {
            if (Stop) {
                return;
            }

            if (node is FieldReferenceNode) {
                VisitFieldReference((FieldReferenceNode)node);
            }
            else if (node is ConstantNode) {
                VisitConstant((ConstantNode)node);
            }
            else if (node is FunctionNode) {
                VisitFunction((FunctionNode)node);
            }
            else if (node is ProjectionNode) {
                VisitProjection((ProjectionNode)node);
            }
            else if (node is SortSpecificationListNode) {
                VisitSortSpecificationList((SortSpecificationListNode)node);
            }
            else if (node is ValueInListNode) {
                VisitValueInList((ValueInListNode)node);
            }
            else if (node is IsNotNullNode) {
                VisitIsNotNull((IsNotNullNode)node);
            }
            else if (node is IsNullNode) {
                VisitIsNull((IsNullNode)node);
            }
            else if (node is SortSpecificationNode) {
                VisitSortSpecification((SortSpecificationNode)node);
            }
            else if (node is TableNode) {
                VisitTable((TableNode)node);
            }
            else if (node is AndOperationNode) {
                VisitAndOperation((AndOperationNode)node);
            }
            else if (node is ComparisonNode) {
                VisitComparisonNode((ComparisonNode)node);
            }
            else if (node is NumericBinaryOperationNode) {
                VisitNumericBinaryOperation((NumericBinaryOperationNode)node);
            }
            else if (node is NumericUnaryOperationNode) {
                VisitNumericUnaryOperation((NumericUnaryOperationNode)node);
            }
            else if (node is StringConcatNode) {
                VisitStringConcat((StringConcatNode)node);
            }
            else if (node is NotNode) {
                VisitNot((NotNode)node);
            }
            else if (node is DefinesListNode) {
                VisitDefinesList((DefinesListNode)node);
            }
            else if (node is DefineNode) {
                VisitDefine((DefineNode)node);
            }
            else if (node is DefineReferenceNode) {
                VisitDefineReference((DefineReferenceNode)node);
            }
            else if (node is SummarizationNode) {
                VisitSummarization((SummarizationNode)node);
            }
            else if (node is ScalarSubQueryNode) {
                VisitScalarSubQuery((ScalarSubQueryNode)node);
            }
            else if (node is TableSubQueryNode) {
                VisitTableSubQuery((TableSubQueryNode)node);
            }
            else {
                // Reached for null or for any node class not listed above, so adding a node type
                // needs both a new abstract method and a branch here.
                throw new Exception($"Unknown node type{node}");
            }
        }
    }
}
