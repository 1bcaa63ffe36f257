/*
 * Abstract base for expression nodes with one operand, which is set at construction and has no
 * public setter.
 */
namespace Infragistics.Reveal.Core.Query {
    public abstract class UnaryOperationNode : ExpressionNode {
        public ExpressionNode Operand {
            get; private set;
        }

        public UnaryOperationNode(ExpressionNode operand) {
            this.Operand = operand;
        }
    }
}
