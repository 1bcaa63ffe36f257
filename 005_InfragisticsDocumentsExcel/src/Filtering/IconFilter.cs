/*
 * Decides whether a worksheet cell matches a stored conditional-format icon set and optional icon
 * index. Both values are set once at construction and carried unchanged into clones for a new
 * owner. For each row, the cell's conditional format is looked up and passed with the stored
 * values to a shared comparison helper. Public properties expose the index as an int and the set
 * as a public enum, while internal properties return the raw values.
 */
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.OfficeOpenXml.Excel;
namespace Infragistics.Documents.Excel.Filtering;
public class IconFilter : Filter
{
    #region Member Variables

    private readonly uint? _iconIndex;
    private readonly ST_IconSetType _iconSet;

    #endregion Member Variables

    #region Constructor

    internal IconFilter(IFilterable owner, ST_IconSetType iconSetInternal, uint? iconIndex) : base(owner)
    {
        _iconSet = iconSetInternal;
        _iconIndex = iconIndex;
    }

    #endregion Constructor

    #region Methods
    #region Non-Public Methods
        #region Clone

    /// <summary>
    /// The clone gets the same icon set and index but is bound to the given owner.
    /// </summary>
    internal override Filter Clone(IFilterable owner)
    {
        return new IconFilter(owner, _iconSet, _iconIndex);
    }

        #endregion Clone

        #region HasSameData

    /// <summary>
    /// Returns true for the same instance and false for any other filter type. Otherwise both
    /// fields must match, and two null indexes count as equal.
    /// </summary>
    internal override bool HasSameData(Filter filter)
    {
        if (this == filter)
        {
            return true;
        }

        if (filter is not IconFilter filterChecker)
        {
            return false;
        }

        return _iconIndex == filterChecker._iconIndex
            && _iconSet == filterChecker._iconSet;
    }

        #endregion HasSameData

        #region MeetsCriteria
    internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
    {
        // The row argument is not used; only the row and column indexes select the cell.
        var cf = worksheet.GetCellConditionalFormat(rowIndex, columnIndex);

        return Utilities.CompareIconsForSortOrFilter(cf, _iconSet, _iconIndex);
    }

        #endregion MeetsCriteria
    #endregion Non-Public Methods
    #endregion Methods

    #region Properties
    #region Public Properties

        #region IconIndex

    public int? IconIndex
    {
        get
        {
            if (_iconIndex.HasValue == false)
            {
                return null;
            }
            // Casts the stored unsigned value, so 2u becomes 2.
            return (int)_iconIndex.Value;
        }
    }

        #endregion IconIndex

        #region IconSet
    public FormatConditionIconSet IconSet
    {
        // Converts on every read rather than caching the result.
        get { return Utilities.ToFormatConditionIconSet(_iconSet); }
    }

        #endregion IconSet
    #endregion Public Properties

    #region Non-Public Properties

        #region IconSetInternal
    internal ST_IconSetType IconSetInternal
    {
        get
        {
            return this._iconSet;
        }
    }

        #endregion IconSetInternal

        #region IconIndexInternal
    internal uint? IconIndexInternal
    {
        get
        {
            return this._iconIndex;
        }
    }
        #endregion IconIndexInternal
    #endregion Non-Public Properties
    #endregion Properties
}
