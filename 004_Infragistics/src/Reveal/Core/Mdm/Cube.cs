/*
 * Models a multidimensional cube as one flat list of attributes, each either a Dimension or a
 * Measure. Both derive from the abstract Attribute, which carries id, display name, category and
 * description. Dimensions may nest further dimensions as hierarchy levels and can carry an
 * optional date-formatting flag.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Mdm {
    public class Cube {
        public Cube() {
            Attributes = new List<Attribute>();
        }

        public List<Attribute> Attributes { get; set; }

        /// <summary>
        /// Scans the list in order and returns the first Dimension whose Id equals id by ordinal
        /// string comparison. A Measure with the same Id is skipped, and the method returns null
        /// when nothing matches.
        /// </summary>
        public Dimension GetDimension(string id) {
            for (int i = 0; i < Attributes.Count; ++i) {
                Attribute att = Attributes[i];

                if (att is Dimension && att.Id == id) {
                    return (Dimension)att;
                }
            }

            return null;
        }
    }

    public abstract class Attribute {
        public string Id { get; set; }

        public string DisplayName { get; set; }

        public string Category { get; set; }

        public string Description { get; set; }

        protected Attribute() {
        }
    }

    public class Dimension : Attribute {
        public DashboardXmlaDimensionEnumType DimensionType { get; set; }

        public List<Dimension> HierarchyLevels { get; set; }

        public bool HasHierarchy {
            get { return HierarchyLevels != null && HierarchyLevels.Count > 0; }
        }

        public bool? FormatAsDate { get; set; }

        /// <summary>
        /// Date gives true, DateTime and Time give false, and every other type gives null, so no
        /// date-formatting choice is made for it.
        /// </summary>
        public static bool? FormatAsDateFromType(DashboardDataType type) {
            if (type == DashboardDataType.Date) {
                return NativeNullableUtility.WrapBool(true);
            }

            if (type == DashboardDataType.DateTime || type == DashboardDataType.Time) {
                return NativeNullableUtility.WrapBool(false);
            }

            return null;
        }
    }

    public class Measure : Attribute {
        public Measure() {
        }
    }
}
