/*
 * Drawing record type codes as ushort, all at 0xF000 or above; the container types 0xF000 to
 * 0xF005 come first, then the other record types from 0xF006 onward.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

internal enum EscherRecordType : ushort
{
    DrawingGroupContainer   = 0xF000,

    BLIPStoreContainer      = 0xF001,
    DrawingContainer        = 0xF002,
    GroupContainer          = 0xF003,
    ShapeContainer          = 0xF004,
    SolverContainer         = 0xF005,

    DrawingGroup            = 0xF006,
    BLIPStoreEntry          = 0xF007,
    Drawing                 = 0xF008,
    GroupShape              = 0xF009,
    Shape                   = 0xF00A,
    PropertyTable1          = 0xF00B,
    Textbox                 = 0xF00C,
    ClientTextbox           = 0xF00D,
    Anchor                  = 0xF00E,
    ChildAnchor             = 0xF00F,
    ClientAnchor            = 0xF010,
    ClientData              = 0xF011,
    ConnectorRule           = 0xF012,
    AlignRule               = 0xF013,
    ArcRule                 = 0xF014,
    ClientRule              = 0xF015,
    ClassID                 = 0xF016,
    CalloutRule             = 0xF017,

    /// <summary>
    /// The records with the values between
    /// 0xF018 - 0xF117 are BLIP records 
    /// </summary>
    BLIPMin                 = 0xF018,
    /// <summary>
    /// BLIPMax minus BLIPMin is 0xFF, so the span holds 256 codes inclusive; codes inside it have
    /// no member of their own, so tests must compare against both bounds.
    /// </summary>
    BLIPMax                 = 0xF117,

    Regroup                 = 0xF118,
    Selections              = 0xF119,
    ColorMRU                = 0xF11A,
    /// <summary>
    /// Codes 0xF11B and 0xF11C are not named, so casting them yields an unnamed value.
    /// </summary>
    DeletedPSPL             = 0xF11D,
    SplitMenuColors         = 0xF11E,
    OLEObject               = 0xF11F,
    ColorScheme             = 0xF120,
    PropertyTable2          = 0xF121,
    PropertyTable3          = 0xF122,
}
