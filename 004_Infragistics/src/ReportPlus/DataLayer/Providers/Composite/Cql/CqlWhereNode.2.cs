using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
    /// <summary>
    /// Represents the WHERE clause of a CQL statement.
    /// </summary>
    public class CqlWhereNode : CqlNode
    {
        /// <summary>
        /// List of <c>CqlTableAttributeNode</c> in the condition
        /// <c>column is NULL</c>.
        /// </summary>
        public List<object> IsNullConditionsAttributes
        {
            get;
            set;
        }

        public CqlWhereNode(): base()
        {
            this.IsNullConditionsAttributes = new List<object>();
        }

        /// <summary>
        /// A WHERE node only carries IS NULL attributes for SQL generation, so there is nothing to
        /// push onto the stack.
        /// </summary>
        public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
        {
            // No evaluation required or supported.
        }

        /// <summary>
        /// Creates a new node with the same content as the current one.
        /// </summary>
        /// <returns>
        /// The cloned node.
        /// </returns>
        public CqlWhereNode Clone()
        {
            // Each attribute node is cloned so later edits to the clone's IS NULL list or its
            // attributes never touch the source node; entries must be CqlTableAttributeNode or the
            // cast throws.
            CqlWhereNode clone = new CqlWhereNode();
            clone.IsNullConditionsAttributes = new List<object>();
            for (int pos = 0; pos < this.IsNullConditionsAttributes.Count; pos++)
            {
                CqlTableAttributeNode att = (CqlTableAttributeNode)this.IsNullConditionsAttributes[pos];
                clone.IsNullConditionsAttributes.Add(att.Clone());
            }
            return clone;
        }
    }
}
