/*
 * Carries a cell format's locked and hidden protection flags between WorksheetCellFormatData and
 * the XLSX protection settings. CreateProtectionInfo reads the resolved flags from a format and
 * ApplyTo writes them back. Equality and hashing compare the two nullable flags so that matching
 * settings can be found.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal class ProtectionInfo
    {
        #region Internal Properties

        public bool? Hidden
        {
            get { return this.hidden; }
            set { this.hidden = value; }
        }

        public bool? Locked
        {
            get { return this.locked; }
            set { this.locked = value; }
        }

        /// <summary>
        /// This is true only when neither flag was ever set; instances from CreateProtectionInfo
        /// always have both set, so they are never default.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                if (!this.Hidden.HasValue && !this.Locked.HasValue)
                    return true;

                return false;
            }
        }

        #endregion Internal Properties

        public override bool Equals( object obj )
        {
            return ProtectionInfo.HasSameData( this, obj as ProtectionInfo );
        }

        /// <summary>
        /// Bit 0 is Hidden and bit 1 is Locked, giving 0 to 3; a null flag converts to 0 like
        /// false, so null and false hash alike, and equal objects still share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            int r = 0;

            r ^= Convert.ToInt32( this.Hidden );
            r ^= ( Convert.ToInt32( this.Locked ) << 1 );

            return r;
        }

        #region Internal Methods

        internal void ApplyTo( WorksheetCellFormatData formatData )
        {
            formatData.Locked = 
                XlsxUtilities.ToExcelDefaultableBoolean( this.Locked );
            formatData.Hidden = 
                XlsxUtilities.ToExcelDefaultableBoolean( this.Hidden );

        }

        public static ProtectionInfo CreateProtectionInfo(
            WorksheetCellFormatData formatData )
        {
            return ProtectionInfo.CreateProtectionInfo( formatData, false );
        }

        /// <summary>
        /// Excel's default protection is locked and not hidden, so that combination returns null
        /// unless forceCreate is set. Otherwise each flag becomes true only when it resolves to
        /// True; for example, locked False and hidden True gives Locked false, Hidden true.
        /// </summary>
        public static ProtectionInfo CreateProtectionInfo(
            WorksheetCellFormatData formatData, bool forceCreate )
        {
            ExcelDefaultableBoolean lockedVal = formatData.LockedResolved;
            ExcelDefaultableBoolean hiddenVal = formatData.HiddenResolved;

            if ( !forceCreate && ExcelDefaultableBoolean.True == lockedVal &&
                ExcelDefaultableBoolean.False == hiddenVal )
                return null;

            ProtectionInfo protInfo = new ProtectionInfo();
            protInfo.Locked = ( ExcelDefaultableBoolean.True == lockedVal );
            protInfo.Hidden = ( ExcelDefaultableBoolean.True == hiddenVal );

            return protInfo;
        }

        /// <summary>
        /// Two nulls match and one null does not; otherwise both nullable flags must agree, with
        /// null equal only to null.
        /// </summary>
        internal static bool HasSameData( ProtectionInfo prot1,
            ProtectionInfo prot2 )
        {
            if ( null == prot1 && null == prot2 )
                return true;

            if ( null == prot1 || null == prot2 )
                return false;

            if ( prot1.hidden == prot2.hidden &&
                prot1.locked == prot2.locked )
                return true;

            return false;
        }
        #endregion Internal Methods

        #region Private Variables

        private bool? hidden;
        private bool? locked;

        #endregion Private Variables

    }
}
