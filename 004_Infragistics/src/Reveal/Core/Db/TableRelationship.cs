/*
 * Plain data holder linking Column1 of Table1 to Column2 of Table2 and tagging the link with a
 * cardinality; it does no validation.
 */
namespace Infragistics.Reveal.Core.Db {
    public class TableRelationship {
        public string Table1 {
            get; set;
        }

        public string Table2 {
            get; set;
        }

        public string Column1 {
            get; set;
        }

        public string Column2 {
            get; set;
        }

        public RelationshipCardinality Cardinality {
            get; set;
        }
    }
}
