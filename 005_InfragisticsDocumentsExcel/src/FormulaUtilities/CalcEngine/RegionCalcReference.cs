/*
 * Exposes a worksheet region to the calculation engine as a reference whose value is an array over
 * that region. The nested proxy holds the region, and both the reference's Region and its value
 * read through that one proxy. Row and column containment and intersection checks pass straight to
 * the region's address. Equality compares regions, and the hash code is taken from the region
 * once, at construction. Subsets of the array are mapped back to absolute worksheet positions and
 * fetched as cached regions from the worksheet.
 */
using Infragistics.Documents.Excel.CalcEngine;


namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
    /// <summary>
    /// An IExcelCalcReference implementation for referencing a WorksheetRegion.
    /// </summary>
    internal sealed class RegionCalcReference : RegionCalcReferenceBase
    {
        /// <summary>
        /// Computed once from the region in the constructor, so it lines up with
        /// EqualsReferenceHelper, which also compares by region.
        /// </summary>
        private int cachedHashCode;
        private RegionArrayProxy regionArrayProxy;

        /// <summary>
        /// Creates a RegionCalcReference instance.
        /// </summary>
        /// <param name="region">Specifies a WorksheetRegion object.</param>
        public RegionCalcReference( WorksheetRegion region )
        {
            this.regionArrayProxy = new RegionArrayProxy( region );
            this.cachedHashCode = region.GetHashCode();
        }

        internal override bool ContainsColumnsOverride( short firstColumn, short lastColumn )
        {
            return this.Region.Address.ContainsColumns( firstColumn, lastColumn );
        }

        internal override bool ContainsRowsOverride( int firstRow, int lastRow )
        {
            return this.Region.Address.ContainsRows( firstRow, lastRow );
        }

        /// <summary>
        /// Gets the name of the element in A1 notation.
        /// </summary>
        public sealed override string ElementName
        {
            get
            {
                return this.regionArrayProxy.Region.ToString( CellReferenceMode.A1, true );
            }
        }

        internal override bool IntersectsWithColumnsOverride( short firstColumn, short lastColumn )
        {
            return this.Region.Address.IntersectsWithColumns( firstColumn, lastColumn );
        }

        internal override bool IntersectsWithRowsOverride( int firstRow, int lastRow )
        {
            return this.Region.Address.IntersectsWithRows( firstRow, lastRow );
        }

        // Return if this reference is equal to the given (resolved) reference.
        //
        protected override bool EqualsReferenceHelper( IExcelCalcReference resolvedReference )
        {
            // Any resolved reference that is not a RegionCalcReference, including null, is never
            // equal to this one.
            RegionCalcReference region = resolvedReference as RegionCalcReference;
            if ( region == null )
                return false;

            return ( this.Region == region.Region );
        }

        // Return the hash code
        //
        public override int GetHashCode()
        {
            return cachedHashCode;
        }

        protected sealed override ExcelCalcValue ValueInternal
        {
            get
            {
                // Each read wraps the same proxy in a new ExcelCalcValue, so formulas see the
                // region's cells as an array.
                return new ExcelCalcValue( this.regionArrayProxy );
            }
        }

        public override WorksheetRegion Region
        {
            get
            {
                return this.regionArrayProxy.Region;
            }
        }

        internal class RegionArrayProxy : RegionArrayProxyBase
        {
            private WorksheetRegion region;

            public RegionArrayProxy( WorksheetRegion region )
            {
                this.region = region;
            }

            public override WorksheetRegion Region
            {
                get
                {
                    return this.region;
                }
            }

            /// <summary>
            /// Indices are relative to this region's top-left cell. For example, a region starting
            /// at row 5, column 2 with a subset of rows 1 to 3 and columns 0 to 1 yields rows 6 to
            /// 8 and columns 2 to 3 on the worksheet.
            /// </summary>
            internal override ArrayProxy GetSubset( int firstRow, int firstColumn, int lastRow, int lastColumn )
            {
                WorksheetRegionAddress regionAddress = this.Region.Address;
                short firstCol = regionAddress.FirstColumnIndex;
                int firstRowIndex = regionAddress.FirstRowIndex;
                WorksheetRegion subRegion = this.Region.Worksheet.GetCachedRegion( firstRow + firstRowIndex, firstColumn + firstCol, lastRow + firstRowIndex, lastColumn + firstCol );
                return new RegionArrayProxy( subRegion );
            }
        }
    }
}
