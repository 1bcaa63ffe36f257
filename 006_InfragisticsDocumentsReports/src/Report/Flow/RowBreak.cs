namespace Infragistics.Documents.Reports.Report.Flow
{

    /// <summary>
    /// The row break.
    /// </summary>
    internal class RowBreak : Element
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RowBreak"/> class.
        /// </summary>
        /// <param name="report">The report.</param>
        public RowBreak(Report report) : base(report)
        {

        }

        /// <summary>
        /// Processes the content, background, and borders of the section using the specified <see cref="Visitor"/>.
        /// </summary>
        /// <param name="visitor">A <see cref="Visitor"/> object specifying what actions are to be performed when processing the section.</param>
        public override void Process(Visitor visitor)
        {
            // There are no children to visit, so the visitor gets Process immediately followed by
            // Exit for this element.
            visitor.Process(this);
            visitor.Exit(this);
        }

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <value>The type of the element.</value>
        public override ElementType Type
        {
            get
            {
                return ElementType.FlowRowBreak;
            }
        }
    }
}
