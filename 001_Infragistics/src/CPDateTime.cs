/*
 * Keeps a process-wide static registry that groups manager objects under string context ids, and
 * wraps a DateTime in a small mutable value that remembers whether it holds UTC or local time.
 * Contexts are created on demand by registrar or context registration. The most recently
 * registered context becomes the fallback used whenever a caller passes a null id, and
 * unregistering a context notifies its callback managers before its entries are dropped. Every
 * date field, conversion, addition and format goes through NativeDateUtility with the instance's
 * UTC flag. Display strings take patterns and words from an optional static format provider and
 * otherwise use built-in English patterns.
 */
using System;

namespace Infragistics
{
	public class CPContextManager
	{
		/// <summary>
		/// Context id that AddRegistrar always ensures exists; GetAllContextIds leaves it out of
		/// its result.
		/// </summary>
		public static string UniversalContext = "universal";

		/// <summary>
		/// Maps a context id to a dictionary of manager key to manager object; created lazily by
		/// EnsureContext together with the order list and both callback dictionaries.
		/// </summary>
		static CPDictionary _managers;
		/// <summary>
		/// Context ids in the order they were first created; UnregisterContext picks the new
		/// fallback from the end of this list.
		/// </summary>
		static CPList _contextIdsInOrder;
		/// <summary>
		/// Per context, the manager keys whose managers receive ContextRemoved and ContextReset.
		/// </summary>
		static CPDictionary _managerKeysForCallbacks;
		/// <summary>
		/// Per context, the manager keys whose managers receive UserRemoved.
		/// </summary>
		static CPDictionary _managerKeysForUserCallbacks;
		/// <summary>
		/// Context id to user id; RegisterContext stores an empty string and RegisterContextForUser
		/// stores the given user.
		/// </summary>
		static CPDictionary _contextIdsByUser;
		/// <summary>
		/// Context used when a caller passes a null id; overwritten by every RegisterContext call,
		/// including calls for ids that already exist.
		/// </summary>
		static string _fallbackContext;

		/// <summary>
		/// Registrars keyed by RegistrarKey; the first registrar with a given key is kept and later
		/// ones are ignored.
		/// </summary>
		static CPDictionary _registrars;
		/// <summary>
		/// Context id to the value of CPStringUtility.Substring(contextId, 0, 5), filled by both
		/// context registration methods.
		/// </summary>
		static CPDictionary _contextIdsShorthand;
		/// <summary>
		/// Keeps notification order, which the dictionary does not guarantee.
		/// </summary>
		static CPList _registrarsInOrder;
		/// <summary>
		/// Shared by all contexts and never reset.
		/// </summary>
		static int _requestCount;

		/// <summary>
		/// A registrar is not told about contexts that were registered before it was added; it only
		/// receives the universal context here.
		/// </summary>
		public static void AddRegistrar( IContextRegistrar registrar )
		{
			if ( _registrars == null )
			{
				_registrars = new CPDictionary();
				_registrarsInOrder = new CPList();
			}

			if ( !NativeDictionaryUtility.ContainsKey( _registrars, registrar.RegistrarKey ) )
			{
				_registrars[ registrar.RegistrarKey ] = registrar;
				_registrarsInOrder.Add( registrar );
			}

			// Runs even for a duplicate key, so the passed registrar still gets the universal
			// callback although it was not stored.
			EnsureContext( CPContextManager.UniversalContext );
			registrar.UniversalContextIdRegistered( CPContextManager.UniversalContext );
		}

		public static bool DoesContextExist( string contextId )
		{
			// The null check comes before the lookup, so a null id gives false instead of a
			// dictionary lookup with a null key.
			return
				_managers != null &&
				contextId != null &&
				NativeDictionaryUtility.ContainsKey( _managers, contextId );
		}

		public static string GetCountForRequest( string contextId )
		{
			// The counter grows before the lookup, so calls that return an empty string still
			// consume a number. Example: a call for an unregistered context followed by a call for
			// a context with shorthand S returns S + "_2".
			_requestCount++;

			string shorthand = ResolveContextIdShorthand( contextId );

			// Contexts never passed to RegisterContext or RegisterContextForUser, such as the
			// universal context, have no shorthand and get "".
			if ( !CPStringUtility.IsNullOrEmpty( shorthand ) )
				return shorthand + "_" + _requestCount;
			else
				return "";
		}

		public static string ResolveContextIdShorthand( string contextId )
		{
			// Before any shorthand is registered this is null instead of a lookup.
			if ( _contextIdsShorthand != null )
				return (string)_contextIdsShorthand[ contextId ];

			return null;
		}

		static void RegisterContextShorthand( string contextId )
		{
			if ( _contextIdsShorthand == null )
				_contextIdsShorthand = new CPDictionary();

			// Re-registering a context recomputes and overwrites its entry.
			_contextIdsShorthand[ contextId ] = CPStringUtility.Substring( contextId, 0, 5 );
		}

		public static CPList GetAllContextIds()
		{
			CPList allIds = new CPList();

			if ( _managers != null )
			{
				// Order follows the dictionary's keys, not _contextIdsInOrder.
				CPList keys = NativeDictionaryUtility.GetKeys( _managers );

				for ( int i = 0; i < keys.Count; i++ )
				{
					string key = (string)keys[ i ];

					if ( !CPStringUtility.AreStringsEqual( key, CPContextManager.UniversalContext ) )
						allIds.Add( key );
				}
			}
			return allIds;
		}

		// returns whether or not the context already existed
		static bool EnsureContext( string contextId )
		{
			// The four structures are created together, so any code that checks _managers for null
			// can then index all of them.
			if ( _managers == null )
			{
				_managers = new CPDictionary();
				_contextIdsInOrder = new CPList();
				_managerKeysForCallbacks = new CPDictionary();
				_managerKeysForUserCallbacks = new CPDictionary();
			}

			// A new context starts with an empty manager dictionary and empty callback lists, and
			// the false return tells RegisterContext to run its one-time setup.
			if ( !NativeDictionaryUtility.ContainsKey( _managers, contextId ) )
			{
				_managers[ contextId ] = new CPDictionary();
				_managerKeysForCallbacks[ contextId ] = new CPList();
				_managerKeysForUserCallbacks[ contextId ] = new CPList();

				_contextIdsInOrder.Add( contextId );

				return false;
			}

			return true;
		}

		public static void RegisterContext( string contextId )
		{
			// Set before the existence check, so re-registering an existing id makes it the
			// default again without notifying anyone.
			_fallbackContext = contextId;

			if ( !EnsureContext( contextId ) )
			{
				if ( _contextIdsByUser == null )
					_contextIdsByUser = new CPDictionary();

				// Empty string marks a context with no user; RegisterContextForUser may overwrite
				// it later.
				_contextIdsByUser[ contextId ] = "";
				RegisterContextShorthand( contextId );

				// inform the registrars
				if ( _registrars != null )
				{
					// Registrars are notified in the order they were added, and only for contexts
					// that did not exist yet.
					for ( int i = 0; i < _registrarsInOrder.Count; i++ )
					{
						( (IContextRegistrar)_registrarsInOrder[ i ] ).ContextIdRegistered( contextId );
					}
				}
			}
		}

		/// <summary>
		/// Only the managers of the given context are told the user was removed, but the mapping
		/// cleanup below scans every context.
		/// </summary>
		public static void UnregisterUser( string contextId, string userId )
		{
			if ( _managers != null &&
				 contextId != null &&
				 NativeDictionaryUtility.ContainsKey( _managers, contextId ) )
			{
				// notify managers that are registered for user callbacks
				CPDictionary manager = (CPDictionary)_managers[ contextId ];
				// Holds only keys added through RegisterForUserCallbacks, so each of those
				// managers must implement IContextualUserManager.
				CPList keys = (CPList)_managerKeysForUserCallbacks[ contextId ];

				for ( int i = 0; i < keys.Count; i++ )
				{
					string key = (string)keys[ i ];
					((IContextualUserManager)manager[ key ]).UserRemoved( userId );
				}

				// remove any context ids associated with the user
				CPList contextIds = NativeDictionaryUtility.GetKeys( _contextIdsByUser );

				// Removes every context whose stored user equals userId, not just the given one;
				// the contexts and their managers stay registered.
				for ( int i = 0; i < contextIds.Count; i++ )
				{
					string cid = (string)contextIds[ i ];

					if ( CPStringUtility.AreStringsEqual( userId, (string)_contextIdsByUser[ cid ] ) )
						NativeDictionaryUtility.RemoveValue( _contextIdsByUser, cid );
				}
			}
		}

		/// <summary>
		/// Notification runs first so managers are still resolvable, then the user link, order
		/// entry and fallback are updated, and the manager dictionary is removed last.
		/// </summary>
		public static void UnregisterContext( string contextId )
		{
			if ( _managers != null &&
				 contextId != null &&
				 NativeDictionaryUtility.ContainsKey( _managers, contextId ) )
			{
				// notify the managers
				CPDictionary manager = (CPDictionary)_managers[ contextId ];
				CPList keys = (CPList)_managerKeysForCallbacks[ contextId ];

				for ( int i = 0; i < keys.Count; i++ )
				{
					string key = (string)keys[ i ];
					((IContextualManager)manager[ key ]).ContextRemoved();
				}

				// remove any associated user id for this context
				if ( NativeDictionaryUtility.ContainsKey( _contextIdsByUser, contextId ) )
					NativeDictionaryUtility.RemoveValue( _contextIdsByUser, contextId );

				// Dropping the id here ensures the fallback chosen below can never be the context
				// being removed.
				_contextIdsInOrder.Remove( contextId );

				// Example: with order [universal, A, B] and B as the fallback, removing B makes A
				// the fallback. The universal context can also be chosen, and removing the last id
				// leaves null.
				if ( CPStringUtility.AreStringsEqual( contextId, _fallbackContext ) )
				{
					if ( _contextIdsInOrder.Count > 0 )
					{
						_fallbackContext = (string)_contextIdsInOrder[ _contextIdsInOrder.Count - 1 ];
					}
					else
					{
						_fallbackContext = null;
					}
				}

				NativeDictionaryUtility.RemoveValue( _managers, contextId );
				NativeDictionaryUtility.RemoveValue( _managerKeysForCallbacks, contextId );
			}
		}

		/// <summary>
		/// Performs no null-id substitution or existence check; managers stay registered and only
		/// those with callbacks get ContextReset.
		/// </summary>
		public static void ResetContext( string contextId )
		{
			CPDictionary manager = (CPDictionary)_managers[ contextId ];
			CPList keys = (CPList)_managerKeysForCallbacks[ contextId ];

			for ( int i = 0; i < keys.Count; i++ )
			{
				string key = (string)keys[ i ];
				((IContextualManager)manager[ key ]).ContextReset();
			}
		}

		/// <summary>
		/// A null id means the fallback context. An existing manager under the same key is
		/// replaced, and the manager gets no lifecycle callbacks.
		/// </summary>
		public static object RegisterManagerForContext( string contextId, string managerKey, object manager )
		{
			if ( contextId == null )
				contextId = _fallbackContext;

			((CPDictionary)_managers[ contextId ])[ managerKey ] = manager;

			return manager;
		}

		/// <summary>
		/// The key is appended on each call, so registering one key twice lists it twice and its
		/// manager is notified twice.
		/// </summary>
		public static object RegisterManagerForContextWithCallbacks( string contextId, string managerKey, IContextualManager manager )
		{
			if ( contextId == null )
				contextId = _fallbackContext;

			CPDictionary contextManagers = (CPDictionary)_managers[ contextId ];
			((CPList)_managerKeysForCallbacks[ contextId ]).Add( managerKey );
			contextManagers[ managerKey ] = manager;

			return manager;
		}

		/// <summary>
		/// Does no fallback substitution, and the context must already exist. The manager stored
		/// under this key must implement IContextualUserManager, because UnregisterUser casts it.
		/// </summary>
		public static void RegisterForUserCallbacks( string contextId, string managerKey )
		{
			((CPList)_managerKeysForUserCallbacks[ contextId ]).Add( managerKey );
		}

		/// <summary>
		/// Indexes the manager dictionary directly, unlike CheckForManager, which tests for the key
		/// first.
		/// </summary>
		public static object ResolveManager( string contextId, string managerKey )
		{
			if ( contextId == null )
				contextId = _fallbackContext;

			return ((CPDictionary)_managers[ contextId ])[ managerKey ];
		}

		public static object CheckForManager( string contextId, string managerKey )
		{
			if ( contextId == null )
				contextId = _fallbackContext;

			// The context itself must exist; only a missing manager key yields null.
			CPDictionary managers = (CPDictionary)_managers[ contextId ];

			if ( NativeDictionaryUtility.ContainsKey( managers, managerKey ) )
				return managers[ managerKey ];

			return null;
		}

		/// <summary>
		/// Does not create the context, notify registrars or change the fallback, but it does
		/// register a shorthand so GetCountForRequest works for the id.
		/// </summary>
		public static void RegisterContextForUser( string contextId, string userId )
		{
			if ( _contextIdsByUser == null )
				_contextIdsByUser = new CPDictionary();

			_contextIdsByUser[ contextId ] = userId;
			RegisterContextShorthand( contextId );
		}

		public static string ResolveUserId( string contextId )
		{
			if ( _contextIdsByUser != null )
				return (string)_contextIdsByUser[ contextId ];

			return null;
		}

		public static CPList GetAllContextIdsForUser( string userId )
		{
			CPList ids = new CPList();

			if ( _managers != null && _contextIdsByUser != null )
			{
				// Walks the live contexts, so mappings whose context was unregistered are not
				// returned.
				CPList keys = NativeDictionaryUtility.GetKeys( _managers );

				for ( int i = 0; i < keys.Count; i++ )
				{
					string key = (string)keys[ i ];

					if ( NativeDictionaryUtility.ContainsKey( _contextIdsByUser, key ) )
					{
						string keyUserId = (string)_contextIdsByUser[ key ];

						if ( CPStringUtility.AreStringsEqual( userId, keyUserId ) )
							ids.Add( key );
					}
				}
			}

			return ids;
		}

		public static bool SupportsAppContext
		{
			get
			{
				// Fixed at false in this implementation.
				return false;
			}
		}
	}

	/// <summary>
	/// Pairs two optional dates and exposes them as seconds.
	/// </summary>
	public class CPDateRange
	{
		public CPDateTime From { get; set; }
		public CPDateTime To { get; set; }
	
		public long FromTimeInSeconds
		{
			get
			{
				// A missing endpoint reads as 0, the same value the seconds-based CPDateTime
				// factories turn back into null.
				return From != null ? From.TimeInSeconds : 0;
			}
		}

		public long ToTimeInSeconds
		{
			get
			{
				return To != null ? To.TimeInSeconds : 0;
			}
		}
	}

	/// <summary>
	/// Date value whose _isUTC flag tells NativeDateUtility whether to read and change _date as UTC
	/// or local time; most members change the instance in place.
	/// </summary>
	public class CPDateTime
	{
		/// <summary>
		/// Shared by all instances; while null, the display properties use built-in English
		/// patterns.
		/// </summary>
		private static CPDateTimeFormatProvider _formatter;
		private DateTime _date;
		private bool _isUTC;
		
		public static void RegisterDateTimeFormatter( CPDateTimeFormatProvider formatter )
		{
			_formatter = formatter;
		}

		public static CPDateTimeFormatProvider FormatProvider
		{
			get
			{
				return _formatter;
			}
		}

		private CPDateTime( DateTime date, bool isUTC )
		{
			_date = date;
			_isUTC = isUTC;
		}
	
		/// <summary>
		/// Time of day is midnight in local terms.
		/// </summary>
		public static CPDateTime Create( int month, int day, int year )
		{
			return Create( month, day, year, 0, 0 );
		}
	
		public static CPDateTime Create( int month, int day, int year, int hour, int minute )
		{
			DateTime date = NativeDateUtility.CreateDateForMonth( month, day, year, hour, minute );
			return new CPDateTime( date, false );
		}

		public static CPDateTime CreateUTC( int month, int day, int year )
		{
			return CreateUTC( month, day, year, 0, 0 );
		}
	
		public static CPDateTime CreateUTC( int month, int day, int year, int hour, int minute )
		{
			DateTime date = NativeDateUtility.CreateUtcDateForMonth( month, day, year, hour, minute );
			return new CPDateTime( date, true );
		}

		public static CPDateTime CreateFromLocalSeconds( long timeInSeconds )
		{
			// Zero means no date and yields null, so a real value of exactly 0 cannot round-trip
			// through this factory.
			if ( timeInSeconds == 0 )
				return null;

			DateTime date = NativeDateUtility.ConvertTimeInSecondsToDate( timeInSeconds );
			return new CPDateTime( date, false );
		}
	
		public static CPDateTime CreateFromUTCSeconds( long timeInSeconds )
		{
			if ( timeInSeconds == 0 )
				return null;

			DateTime date = NativeDateUtility.ConvertTimeInSecondsToUTCDate( timeInSeconds );
			return new CPDateTime( date, true );
		}

		public static CPDateTime CreateFromLocalTicks( long ticks )
		{
			if ( ticks == 0 )
				return null;

			DateTime date = NativeDateUtility.ConvertTimeInTicksToDate( ticks );
			return new CPDateTime( date, false );
		}
	
		public static CPDateTime CreateFromUTCTicks( long ticks )
		{
			if ( ticks == 0 )
				return null;
		
			DateTime date = NativeDateUtility.ConvertTimeInTicksToUTCDate( ticks );
			return new CPDateTime( date, true );
		}
	
		public static CPDateTime CreateFromLocalTimeString( string val, string format )
		{
			DateTime date = NativeDateUtility.ParseString( val, format );
			// Rebuilds the parsed value from its local parts down to the minute, so seconds and
			// finer parts are dropped; the UTC variant keeps the parsed value unchanged.
			date = NativeDateUtility.CreateDateForMonth(
				NativeDateUtility.GetMonthForDate( date, true ),
				NativeDateUtility.GetDayForDate( date, true ),
				NativeDateUtility.GetYearForDate( date, true ),
				NativeDateUtility.GetHourForDate( date, true ),
				NativeDateUtility.GetMinuteForDate( date, true ) );

			return new CPDateTime( date, false );
		}

		public static CPDateTime CreateFromUTCTimeString( string val, string format )
		{
			DateTime date = NativeDateUtility.ParseString( val, format );
			return new CPDateTime( date, true );
		}
	
		public static CPDateTime Now()
		{
			return new CPDateTime( NativeDateUtility.Now(), false );
		}
	
		public static CPDateTime NowUTC()
		{
			// Built from the local current time and then converted, rather than read as UTC
			// directly.
			CPDateTime dt = new CPDateTime( NativeDateUtility.Now(), false );
			dt.ConvertToUTC();
			return dt;
		}

		public DateTime RawDate
		{
			get
			{
				return _date;
			}
		}
		
		public int Month
		{
			get
			{
				// The same instant can report a different month in UTC and in local terms; the
				// flag decides which one is returned.
				return NativeDateUtility.GetMonthForDate( _date, _isUTC );
			}
		}
	
		public int Year 
		{
			get
			{
				return NativeDateUtility.GetYearForDate( _date, _isUTC );
			}
		}
		
		public int Day
		{
			get
			{
				return NativeDateUtility.GetDayForDate( _date, _isUTC );
			}
		}
	
		public int Hour
		{
			get
			{
				return NativeDateUtility.GetHourForDate( _date, _isUTC );
			}
		}
		
		public int Minute
		{
			get
			{
				return NativeDateUtility.GetMinuteForDate( _date, _isUTC );
			}
		}
	
		public int Milliseconds
		{
			get
			{
				return NativeDateUtility.GetMillisecondForDate( _date, _isUTC );
			}
		}

		public long Ticks
		{
			get
			{
				// Unlike the calendar parts, ticks and seconds ignore the UTC flag and depend only
				// on the raw DateTime.
				return NativeDateUtility.GetTicksForDate( _date );
			}
		}
	
		public long TimeInSeconds
		{
			get
			{
				return NativeDateUtility.ConvertDateToTimeInSeconds( _date );
			}
		}
	
		public string Format( string formatString )
		{
			return NativeDateUtility.GetStringForDate( _date, formatString, _isUTC );
		}
		
		public string SimpleDateString
		{
			get
			{
				// A registered provider supplies the pattern; otherwise a fixed pattern is used.
				// Across the display properties only the fallback results are upper-cased, and
				// only for some of them.
				if ( _formatter != null )
					return Format( _formatter.SimpleDateFormatString );
				else
					return Format( "MMM dd, yyyy" );
			}
		}
		
		public string ShortMonthAndDateString
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.ShortMonthAndDateFormatString );
				else
					return Format( "MMM dd" );
			}
		}

		public string ShortDayMonthAndDateString
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.ShortDayMonthAndDateFormatString );
				else
					return Format( "ddd, MMM dd" );
			}
		}

		public string TimeOnlyString
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.TimeOnlyFormatString );
				else
					return Format( "h:mm a" ).ToUpper();
			}
		}
	
		public string ShortDate
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.ShortDateFormatString );
				else
					return Format( "MM/dd" ).ToUpper();
			}
		}
	
		public string LongDate
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.LongDateFormatString );
				else
					return Format( "MM/dd/yyyy" ).ToUpper();
			}
		}

		public string ShortDateAndTime
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.ShortDateAndTimeFormatString );
				else
					return Format( "MM/dd h:mm a" ).ToUpper();
			}
		}

		public string LongDateAndTime
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.LongDateAndTimeFormatString );
				else
					return Format( "MM/dd/yyyy h:mm a" ).ToUpper();
			}
		}
		
		public string MonthAndYearString
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.MonthAndYearFormatString );
				else
					return Format( "MMMM yyyy" ).ToUpper();
			}
		}
		
		public string MonthNameString
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.MonthNameFormatString );
				else
					return Format( "MMMM" ).ToUpper();
			}
		}
	
		public string ShortMonthNameString
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.ShortMonthNameFormatString );
				else
					return Format( "MMM" ).ToUpper();
			}
		}

		public string ShortMonthNameAndYearString
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.ShortMonthNameAndYearString );
				else
					return Format( "MMM yyyy" ).ToUpper();
			}
		}
	
		public string DayOfWeekNameString
		{
			get
			{
				if ( _formatter != null )
					return Format( _formatter.DayOfWeekNameFormatString );
				else
					return Format( "dddd" ).ToUpper();
			}
		}
		
		public string RFC3339String
		{
			get
			{
				// Formats a UTC copy so this instance is not changed; the literal Z in the pattern
				// matches only because the copy is UTC.
				return CloneAsUTC().Format( GetRFC3339FormatString() );
			}
		}
	
		public bool IsUTC
		{
			get
			{
				return _isUTC;
			}
		}

		public bool IsLocal
		{
			get
			{
				return !_isUTC;
			}
		}

		public void ConvertToLocal()
		{
			// Does nothing on a value that is already local.
			if ( _isUTC )
			{
				_date = NativeDateUtility.ConvertUTCToLocalTime( _date );
				_isUTC = false;
			}
		}

		/// <summary>
		/// Rebuilds the value from its parts down to the minute, so seconds and finer parts are
		/// lost.
		/// </summary>
		private static DateTime CloneDateTime( DateTime value, bool isUtc )
		{
			int year = NativeDateUtility.GetYearForDate( value, isUtc );
			int month = NativeDateUtility.GetMonthForDate( value, isUtc );
			int day = NativeDateUtility.GetDayForDate( value, isUtc );
			int hour = NativeDateUtility.GetHourForDate( value, isUtc );
			int minute = NativeDateUtility.GetMinuteForDate( value, isUtc );

			if ( isUtc )
				return NativeDateUtility.CreateUtcDateForMonth( month, day, year, hour, minute );
			else
				return NativeDateUtility.CreateDateForMonth( month, day, year, hour, minute );
		}

		/// <summary>
		/// Returns the raw value without its UTC flag.
		/// </summary>
		public static DateTime? ToNullableDateTime( CPDateTime value )
		{
			if ( value == null )
				return null;
			else
				return value.RawDate;
		}

		public static CPDateTime CreateFromNullableDateTime( DateTime? value, bool isUtc, bool clone )
		{
			if ( NativeNullableUtility.IsNullDateTime( value ) )
				return null;
			else
				return CreateFromDateTime( NativeNullableUtility.UnwrapDateTime( value ), isUtc, clone );
		}

		public static CPDateTime CreateFromDateTime( DateTime value, bool isUtc, bool clone )
		{
			// isUtc is taken as given and not checked against the value; with clone true the value
			// is also cut to the minute.
			if ( clone )
				value = CloneDateTime( value, isUtc );

			return new CPDateTime( value, isUtc );
		}

		public static long ConvertToTimeInSeconds( CPDateTime value )
		{
			// Null maps to 0, the same convention CPDateRange uses for missing endpoints.
			if ( value == null )
				return 0;
			else
				return NativeDateUtility.ConvertDateToTimeInSeconds( value.RawDate );
		}

		/// <summary>
		/// With clone false the passed object itself is converted and truncated; with clone true it
		/// is left alone. Null gives null either way.
		/// </summary>
		public static CPDateTime EnsureMidnightUTC( CPDateTime date, bool clone )
		{
			if ( clone )
				return CloneAsMidnightUTC( date );

			if ( date != null )
			{
				if ( !date.IsUTC )
					date.ConvertToUTC();

				date.ConvertToMidnight();
			}

			return date;
		}

		public static CPDateTime CloneAsMidnightUTC( CPDateTime date )
		{
			if ( date == null )
				return null;

			// never modify the incoming date

			CPDateTime dt = null;
		
			// The UTC conversion happens before truncation, so midnight is taken on the UTC
			// calendar day. Example: 23:30 local at UTC-2 becomes 01:30 UTC on the next day and
			// then 00:00 UTC of that next day.
			if ( date.IsUTC )
			{
				dt = new CPDateTime( date.RawDate, true );
				dt.ConvertToMidnight();
			}
			else
			{
				dt = new CPDateTime( date.RawDate, false );
				dt.ConvertToUTC();
				dt.ConvertToMidnight();
			}

			return dt;
		}
		
		public CPDateTime CloneAsLocal()
		{
			// Keeps full precision, unlike Clone, which cuts to the minute.
			CPDateTime date = new CPDateTime( _date, _isUTC );
			date.ConvertToLocal();

			return date;
		}
		
		
		public CPDateTime CloneAsUTC()
		{
		    CPDateTime date = new CPDateTime( _date, _isUTC );
		    date.ConvertToUTC();

		    return date;
		}
	
		public void ConvertToUTC()
		{
			if ( !_isUTC )
			{
				_date = NativeDateUtility.ConvertLocalTimeToUTC( _date );
				_isUTC = true;
			}
		}

		public void ConvertToMidnight()
		{
			// Midnight is taken in the instance's own basis; Month, Day and Year are read before
			// _date is replaced.
			if ( _isUTC )
			{
				_date = NativeDateUtility.CreateUtcDateForMonth( Month, Day, Year, 0, 0 );
			}
			else
			{
				_date = NativeDateUtility.CreateDateForMonth( Month, Day, Year, 0, 0 );
			}
		}

		public int DayOfWeek
		{
			get
			{
				// Passes the raw date without the UTC flag.
				return NativeDateUtility.GetDayOfWeek( RawDate );
			}
		}

		public void AddDays( int days, bool excludeWeekends )
		{
			// Example: 6 weekdays from a Friday: abs 6, daysPerCalendarInWeek 5, totalWeeks 1,
			// extraDays 1. The walk passes Saturday and Sunday (extraWeekendDays 2) and stops on
			// Monday, so adjusted = 6 + 1*2 + 2 = 10 days, landing on the Monday of the week after
			// next.
			if ( excludeWeekends )
			{
				int sign = days < 0 ? -1 : 1;
				int abs = System.Math.Abs( days );
				// Reads the public static day numbers, so the weekend follows their current
				// values.
				int[] weekendDays = new int[] { Sunday, Saturday };
				int daysPerWeek = weekendDays.Length;
				int daysPerCalendarInWeek = 7 - daysPerWeek;

				int totalWeeks = abs / daysPerCalendarInWeek;
				int extraDays = abs % daysPerCalendarInWeek;
				int extraWeekendDays = 0;

				int current = NativeDateUtility.GetDayOfWeek( this.RawDate );

				for ( int i = 0; i < extraDays; )
				{
					// Adding 7 before the modulo keeps the index in 0 to 6 when stepping backwards
					// from 0.
					current = ( current + sign + 7 ) % 7;

					if ( ArrayUtility.ArrayContains( current, weekendDays ) != -1 )
						extraWeekendDays++;
					else
						i++;
				}

				int adjusted = ( abs + totalWeeks * weekendDays.Length + extraWeekendDays ) * sign;

				this.Add( 0, 0, adjusted, 0, 0 );
			}
			else
			{
				this.Add( 0, 0, days, 0, 0 );
			}
		}

		public void Add( int years, int months, int days, int hours, int minutes )
		{
			// The UTC path passes an explicit zero for the seconds argument.
			if ( _isUTC )
				_date = NativeDateUtility.AddToUTCDate( _date, years, months, days, hours, minutes, 0 );
			else
				_date = NativeDateUtility.AddToDate( _date, years, months, days, hours, minutes );
		}
		
		internal bool IsCurrentYear
		{
			get
			{
				// This year is read in the instance's own basis, but the current year is read in
				// local terms.
				return
					this.Year == NativeDateUtility.GetYearForDate( NativeDateUtility.Now(), false );
			}
		}

		public int Quarter
		{
			get
			{
				// Example: month 5 gives (5+2)/3 = 2 and month 12 gives 4.
				return ( this.Month + 2 ) / 3;
			}
		}

		public static int ResolveFirstMonthForQuarter( int quarter )
		{
			// Example: quarter 3 gives (3-1)*3+1 = 7, July.
			return ( quarter - 1 ) * 3 + 1;
		}

		public bool IsToday
		{
			get
			{
				// Compares against local now; a UTC instance compares its UTC calendar date with
				// the local date.
				return this.CompareDate( CPDateTime.Now() ) == 0;
			}
		}

		public bool IsYesterday
		{
			get
			{
				CPDateTime yesterday = CPDateTime.Now();
				yesterday.Add( 0, 0, -1, 0, 0 );
				return this.CompareDate( yesterday ) == 0;
			}
		}
		
		public bool IsTomorrow
		{
			get
			{
				CPDateTime tomorrow = CPDateTime.Now();
				tomorrow.Add( 0, 0, 1, 0, 0 );
				return this.CompareDate( tomorrow ) == 0;
			}
		}

		public int CompareDate( CPDateTime date )
		{
			// Only year, month and day are compared, each in its own instance's basis, and time of
			// day is ignored. A null argument throws when its Year is read.
			int thisYear = this.Year;
			int dateYear = date.Year;
			int thisMonth = this.Month;
			int dateMonth= date.Month;
			int thisDay = this.Day;
			int dateDay = date.Day;
			
			if ( thisYear == dateYear && thisMonth == dateMonth && thisDay == dateDay )
				return 0;

			if ( thisYear != dateYear )
			{
				if ( thisYear < dateYear ) return -1;
				else return 1;
			}
			
			if ( thisMonth != dateMonth )
			{
				if ( thisMonth < dateMonth ) return -1;
				else return 1;
			}

			if ( thisDay != dateDay )
			{
				if ( thisDay < dateDay ) return -1;
				else return 1;			
			}
			
			return 0;
		}
		
		public static string GetISO8601BasicFormatString()
		{
			return "yyyy-MM-dd'T'HH:mm:ss";
		}

		public static string GetRFC3339FormatString()
		{
			return "yyyy-MM-dd'T'HH:mm:ss'Z'";
		}
		
		public static string GetRFC3339FormatStringWithTimezone()
		{
			return "yyyy-MM-dd'T'HH:mm:ssK";
		}
		
		public static string GetRFC3339FormatStringWithtMilliseconds()
		{
			return "yyyy-MM-dd'T'HH:mm:ss.SSS'Z'";
		}
		
		public static string GetRFC3339FormatStringWithtMillisecondsDigits( int digits )
		{
			string d = "";
		
			// Example: 2 digits gives "ss.SS'Z'" at the end; 0 or a negative count leaves nothing
			// after the dot.
			for ( int i = 0; i < digits; i++ )
				d += "S";
		
			return "yyyy-MM-dd'T'HH:mm:ss." + d + "'Z'";
		}

		public static CPDateTime GetFirstDayOfWeekDate( CPDateTime date, int firstDayOfWeek )
		{
			// A local input is replaced by UTC midnight of its local calendar date; a UTC input is
			// used as is, including its time.
			if ( !date.IsUTC )
				date = CPDateTime.CreateUTC( date.Month, date.Day, date.Year, 0, 0 );

			int currentDay = NativeDateUtility.GetDayOfWeek( date.RawDate );
				
			if ( currentDay == firstDayOfWeek )
				return date.Clone();

			// Example: Wednesday (3) with Monday (1) as first day gives diff 2; with Saturday (6)
			// it gives 7-6+3 = 4, the previous Saturday.
			int diff = firstDayOfWeek < currentDay ? currentDay - firstDayOfWeek : 7 - firstDayOfWeek  + currentDay;

			CPDateTime firstDate = date.Clone();
			firstDate.Add( 0, 0, diff * -1, 0, 0 );

			return firstDate;
		}

		/// <summary>
		/// Sunday-based day numbers 0 to 6, matched against NativeDateUtility.GetDayOfWeek. These
		/// are mutable public statics that AddDays reads.
		/// </summary>
		public static int Sunday = 0;
		
		public static int Monday = 1;
		
		public static int Tuesday = 2;
		
		public static int Wednesday = 3;
		
		public static int Thursday = 4;
		
		public static int Friday = 5;
		
		public static int Saturday = 6;
		
		public bool IsPastDue()
		{
			DateTime dt = this.RawDate;
			// Today's local date as UTC midnight, so anything earlier today is not past due, while
			// any value before that midnight is.
			long currentTime = NativeDateUtility.ConvertDateToTimeInSeconds( DateUtility.GetMidnightUTCVersionOfLocalDate( NativeDateUtility.Now() ) );
			long compareTaskTime = NativeDateUtility.ConvertDateToTimeInSeconds( dt );
			return currentTime > compareTaskTime;
		}

		public CPDateTime Clone()
		{
			DateTime cln;

			// Copies to the minute only; the UTC path passes zero seconds.
			if ( _isUTC )
				cln = NativeDateUtility.CreateUtcDateForMonth( Month, Day, Year, Hour, Minute, 0 );
			else
				cln = NativeDateUtility.CreateDateForMonth( Month, Day, Year, Hour, Minute );

			return new CPDateTime( cln, _isUTC );
		}
		
		public static bool IsSameAs( CPDateTime x, CPDateTime y )
		{
			// Both null counts as the same; exactly one null falls through to IsSameDay and gives
			// false.
			if ( x == null && y == null )
				return true;

			return IsSameDay( x, y );
		}
	
		public static bool IsSameDay( CPDateTime x, CPDateTime y )
		{
			if ( x == null || y == null )
				return false;
			
			if ( x.Year != y.Year )
				return false;

			if ( x.Month != y.Month )
				return false;

			if ( x.Day != y.Day )
				return false;

			return true;
		}

		public string GetDisplayDate( bool includeTime, bool getDay )
		{
			return GetDisplayDate( includeTime, false, getDay, this.SimpleDateString );
		}

		public string GetSimpleDateStringWithSimpleDayNames()
		{
			return GetDisplayDate( false, false, false, this.ShortMonthAndDateString );
		}
		
		private string GetDisplayDate( bool includeTime, bool hideToday, bool getDay, string simpleDateString )
		{
			// Checks today, yesterday and tomorrow first, then getDay, then the plain form.
			// Example: a date from another year with time gives LongDateAndTime, and one from this
			// year gives ShortDateAndTime.
			if ( this.IsToday )
			{
				if ( includeTime )
					return hideToday == false ? this.TodayString + " " + this.TimeOnlyString : this.TimeOnlyString;
				else
					return this.TodayString;
			}
			else if ( this.IsYesterday )
			{
				if ( includeTime )
					return this.YesterdayString + " " + TimeOnlyString;
				else
					return this.YesterdayString;
			}
			else if ( this.IsTomorrow )
			{
				if ( includeTime )
					return this.TomorrowString + " " + TimeOnlyString;
				else
					return this.TomorrowString;
			}
			else if ( getDay )
			{
				if ( !IsCurrentYear )
					return includeTime ? SimpleDateString + " " + TimeOnlyString : SimpleDateString;
				else
					return includeTime ? ShortDayMonthAndDateString + " " + TimeOnlyString : ShortDayMonthAndDateString;
			}
			else
			{
				if ( includeTime )
				{
					string tmStr;
					
					if ( IsCurrentYear )
						tmStr = this.ShortDateAndTime;
					else
						tmStr = this.LongDateAndTime;
				
					return tmStr;
				}
				else
				{
					// The caller's simple string is used only here, for dates outside the three
					// relative days when neither time nor day name is asked for.
					return simpleDateString;
				}
			}
		}

		public string GetDisplayDate( bool includeTime )
		{
			// Passes false as getDay, so no weekday name is shown.
			return GetDisplayDate( includeTime, false );
		}

		public string GetDisplayDateWithTime( bool hideToday )
		{
			return GetDisplayDate( true, hideToday, false, this.SimpleDateString );
		}

		public string GetDisplayDateWithDay( bool includeTime, bool isShortDate )
		{
			// The weekday form is used for short dates or dates in the current year; the year
			// check compares local now with this instance's own basis.
			if ( isShortDate || CPDateTime.Now().Year == Year )
				return this.GetDisplayDate( includeTime, true );
			else
				return this.GetDisplayDate( includeTime, false );
		}
		
		public string GetDisplayDateOrTime()
		{
			string tmStr = "";
		
			// Tomorrow is not special-cased here and falls through to ShortDate or LongDate.
			if ( this.IsToday )
				tmStr = this.TimeOnlyString;
			else if ( this.IsYesterday )
				tmStr = YesterdayString;
			else if ( this.IsCurrentYear )
				tmStr = ShortDate;
			else
				tmStr = LongDate;
			
			return tmStr;
		}

		string TodayString
		{
			get
			{
				// The provider's word replaces the English default when one is registered.
				if ( _formatter != null )
					return _formatter.TodayString;

				return "Today";
			}
		}

		string YesterdayString
		{
			get
			{
				if ( _formatter != null )
					return _formatter.YesterdayString;

				return "Yesterday";
			}
		}

		string TomorrowString
		{
			get
			{
				if ( _formatter != null )
					return _formatter.TomorrowString;

				return "Tomorrow";
			}
		}

		public bool IsMilitaryTime()
		{
			return NativeDateUtility.IsMilitaryTime();
		}

		public string AMDesignator
		{
			get
			{
				return NativeDateUtility.AMDesignator();
			}
		}

		public static string PMDesignator
		{
			get
			{
				return NativeDateUtility.PMDesignator();
			}
		}

		public override string ToString()
		{
			// The suffix tells the two bases apart, since SimpleDateString alone shows no zone.
			string dtStr = SimpleDateString;

			if ( _isUTC )
				dtStr = dtStr + " (UTC)";
			else
				dtStr = dtStr + " (Local)";

			return dtStr;
		}
	}

	/// <summary>
	/// Supplies the patterns and relative-day words that CPDateTime reads whenever an instance is
	/// registered through RegisterDateTimeFormatter.
	/// </summary>
	public abstract class CPDateTimeFormatProvider
	{
		public abstract string SimpleDateFormatString { get; }
		public abstract string ShortMonthAndDateFormatString { get; }
		public abstract string ShortDayMonthAndDateFormatString { get; }
		public abstract string DayAndDateFormatString { get; }
		public abstract string TimeOnlyFormatString { get; }
		public abstract string ShortDateFormatString { get; }
		public abstract string ShortDateAndTimeFormatString { get; }
		public abstract string LongDateFormatString { get; }
		public abstract string LongDateAndTimeFormatString { get; }
		public abstract string MonthAndYearFormatString { get; }
		public abstract string MonthNameFormatString { get; }
		public abstract string ShortMonthNameFormatString { get; }
		public abstract string DayOfWeekNameFormatString { get; }
		public abstract string TodayString { get; }
		public abstract string YesterdayString { get; }
		public abstract string TomorrowString { get; }
		public abstract string ShortMonthNameAndYearString { get; }
	}

	public class CPError
	{
		/// <summary>
		/// Code set by the message constructors; the title constructor leaves ErrorCode at 0.
		/// </summary>
		public const int ERROR_CODE_UNSPECIFIED = -1;
		public const int ERROR_CODE_CANCELED = -2;

		public int ErrorCode { get; set; }

		public string ErrorTitle { get; private set; }

		public string ErrorMessage { get; private set; }

		public string ErrorDetail { get; private set; }
		
		public Exception NativeError { get; private set; }

		public CPError( string message, string detail, Exception error )
		{
			ErrorMessage = message;
			ErrorDetail = detail;
			NativeError = error;
			ErrorCode = ERROR_CODE_UNSPECIFIED;
		}

		public CPError( string title, string message )
		{
			ErrorTitle = title;
			ErrorMessage = message;
		}

		public CPError( string message, Exception error ) : this( message, null, error )
		{
		}

		public CPError( string message ) : this( message, null, null )
		{
		}

		public static CPError CreateError( Exception error )
		{
			// The message is the exception's string form and no detail is set.
			return new CPError( NativeStringUtility.ToString( error ), error );
		}
	}
}
