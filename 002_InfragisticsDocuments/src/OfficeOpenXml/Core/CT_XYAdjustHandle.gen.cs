namespace Infragistics.Documents.OfficeOpenXml.Core {
    using Infragistics.Documents.OfficeOpenXml.Core;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Adjust handle which allows adjusting adjust values in two axes.
    /// </summary>
    internal  class CT_XYAdjustHandle : IAdjustHandle {
        /// <summary>
        /// This represents the required OOXML element.
        /// </summary>
        public CT_AdjPoint2D Pos {
            // Pos is not nullable, yet nothing in this class sets it. It stays null until a caller
            // assigns it.
            get; set;
        }

        /// <summary>
        /// Guide which specified the maximum x position adjust value.
        /// </summary>
        public  ST_GeomGuideName? GdRefX {
            // Each axis has its own guide reference and min/max pair. Any of them may be null on
            // its own.
            get; set;
        }

        /// <summary>
        /// Minimum x position that this adjust handle can have.
        /// </summary>
        public  ST_AdjCoordinate? MinX {
            // No check here keeps MinX at or below MaxX. Any such rule would have to be enforced
            // by a consumer.
            get; set;
        }

        /// <summary>
        /// Maximum x position that this adjust handle can have.
        /// </summary>
        public  ST_AdjCoordinate? MaxX {
            get; set;
        }

        /// <summary>
        /// Guide which specified the maximum y position adjust value.
        /// </summary>
        public  ST_GeomGuideName? GdRefY {
            get; set;
        }

        /// <summary>
        /// Minimum y position that this adjust handle can have.
        /// </summary>
        public  ST_AdjCoordinate? MinY {
            get; set;
        }

        /// <summary>
        /// Maximum y position that this adjust handle can have.
        /// </summary>
        public  ST_AdjCoordinate? MaxY {
            get; set;
        }

    }
}
