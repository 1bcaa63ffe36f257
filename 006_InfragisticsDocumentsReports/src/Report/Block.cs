/*
 * Gives block elements a margin setting that the Margins getter creates on first read, while
 * MarginsResolved reads it without creating anything.
 */
namespace Infragistics.Documents.Reports.Report
{
    internal abstract class Block : Element, IBlock
    {
        protected Margins _margins;

        private static Margins DefaultMargins = new Margins();

        public Block(Report report) : base(report)
        {
        }

        public Margins Margins 
        { 
            get 
            {
                if (_margins == null)
                {
                    _margins = new Margins();
                }
                return _margins;
            }
            set 
            {
                _margins = value;
            }
        }

        /// <summary>
        /// When no margins are set, this returns one static Margins object shared by every such
        /// block, so a change made through it would affect all of them.
        /// </summary>
        public Margins MarginsResolved
        {
            get 
            {
                if (_margins == null)
                {
                    return DefaultMargins;
                }
                return _margins;
            }
        }
    }
}
