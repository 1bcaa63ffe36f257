namespace Infragistics.Documents.OfficeOpenXml.Core {
    using Infragistics.Documents.OfficeOpenXml.Core;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Properties that specify how this fill source rectangle shall tile the shape.
    /// </summary>
    internal  class CT_TileInfoProperties : IEG_FillModeProperties {
        /// <summary>
        /// Determines where to align the first tiled image on the tiled surface.
        /// </summary>
        public  ST_RectAlignment? Algn {
            // This is null when no alignment was given, which is distinct from any explicit
            // ST_RectAlignment value.
            get; set;
        }

        /// <summary>
        /// Specifies if the tile flipping applied to the image shall be applied horizontally, vertically or both to the
        /// image.
        /// </summary>
        public  ST_TileFlipMode? Flip {
            get; set;
        }

        /// <summary>
        /// Specifies a horizontal ratio to apply to the image before tiling.
        /// </summary>
        public  ST_Percentage? Sx {
            // Sx and Sy are independent and nullable, so either one may be set without the other.
            get; set;
        }

        /// <summary>
        /// Specifies a vertical ratio to apply to the image before tiling.
        /// </summary>
        public  ST_Percentage? Sy {
            get; set;
        }

        /// <summary>
        /// Specifies a horizontal offset in EMU.
        /// </summary>
        public  ST_Coordinate? Tx {
            // Tx and Ty are likewise nullable, so an unset offset stays distinct from an explicit
            // zero.
            get; set;
        }

        /// <summary>
        /// Specifies vertical offset in EMU.
        /// </summary>
        public  ST_Coordinate? Ty {
            get; set;
        }

        /// <summary>
        /// Implements the interface method for visitor pattern.
        /// </summary>
        /// <typeparam name="TArg">The type of the parameter.</typeparam>
        /// <typeparam name="TResult">The type of the return value.</typeparam>
        /// <param name="visitor">The visitor object to visit.</param>
        /// <param name="argument">The visitor argument.</param>
        /// <returns>The result of visitor operation.</returns>
        TResult IEG_FillModeProperties.Accept<TArg, TResult>(IEG_FillModePropertiesVisitor<TArg, TResult> visitor, TArg argument) {
            // This is an explicit interface implementation, so it is reachable only through an
            // IEG_FillModeProperties reference. It always dispatches to
            // VisitCT_TileInfoProperties.
            return visitor.VisitCT_TileInfoProperties(this, argument);
        }

    }
}
