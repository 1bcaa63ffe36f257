/*
 * Describes one month by its day count, weekday bounds, month and year, and lazily fills its
 * display names from a CPDateTime built from Month, 1 and Year.
 */
namespace Infragistics
{
	public class CPMonthInfo
	{
		public int NumberOfDays;
		public int StartDayOfWeek;
		public int EndDayOfWeek;
		public int Month;
		public int Year;

		public string _longName;
		public string _shortName;
		private string _monthAndYear;

		public string MonthAndYearString
		{
			get 
			{ 
				Ensure();
				return _monthAndYear; 
			}
		}
        public string Name
        {
            get 
            {
                Ensure(); 
                return _longName;
            }
        }
		public string ShortName
		{
			get 
			{
				Ensure(); 
				return _shortName;
			}
		}

		/// <summary>
		/// Runs once, keyed on _monthAndYear being null; later changes to Month or Year are not
		/// reflected in the cached names.
		/// </summary>
		private void Ensure()
		{
			if ( _monthAndYear == null)
			{
				CPDateTime d = CPDateTime.Create(Month, 1, Year);

				_monthAndYear = d.MonthAndYearString;
				_longName = d.MonthNameString;
				_shortName = d.ShortMonthNameString;
			}
		}

	}
}
