using System;
using System.Diagnostics.CodeAnalysis;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	/// <summary>
	/// Represents column information in the context of <see cref="JsonDataDescriptorProvider"/>.
	/// </summary>
	public class ColumnInfo
	{
		#region Fields

		private string _colName;
		private JsonType _jsonType;
		
		/// <summary>
		/// Weak because the group's column list already holds the strong reference back to this
		/// column.
		/// </summary>
		[WeakAttribute]
		public Group group; // The group reference is weak since the CPList of _columns owns the reference

		public string guessedDateTimeFormat;

        /// <summary>
        /// Raw string values kept for type inference; set to null once InferTypeBasedOnSamples
        /// runs.
        /// </summary>
        public CPList sampleList = new CPList();
		#endregion //Fields

		#region Constructor
		public ColumnInfo(string colName)
		{
			_colName = colName;
		}
		#endregion //Constructor

		#region Properties
		public JsonType JsonType
		{
			get { return _jsonType; }
			set
			{
				_jsonType = value;
			}
		}

		public string Key { get { return _colName; } }
		#endregion //Properties

		#region Methods
		/// <summary>
		/// Widens the type so it can hold both the current and the new values; Variant is final and
		/// Unknown (the default) never changes the current type.
		/// </summary>
		public JsonType UpdateJsonTypeToHoldNewType(JsonType jsonType)
		{
			// If the current type is Variant then it can't change any further, so there is nothing more to do
			if (_jsonType == JsonType.Variant)
				return _jsonType;

			// A missing type never changes the current one.
			if (jsonType == default(JsonType))
				return _jsonType;

			if (this._jsonType == default(JsonType))
				this._jsonType = jsonType;

			// If the column already has this jsonType then it also cannot change any further, so there is nothing 
			// more to do
			else if (!this._jsonType.Equals(jsonType))
			{
				// Integer and Float merge to Float so mixed numbers stay numeric.
				if (this._jsonType == JsonType.Float && jsonType == JsonType.Integer ||
					this._jsonType == JsonType.Integer && jsonType == JsonType.Float)
				{
					this._jsonType = JsonType.Float;
				}

				// We should favor stringy types when possible. That is, if we have a ISO8601 date in the string
				// and we previously had a GuessedDateTime we should be able to just fall back to string.
				else if ((this._jsonType == JsonType.String && ColumnInfo.IsGuessedDateTime(jsonType)) ||
					((jsonType == JsonType.String && ColumnInfo.IsGuessedDateTime(this._jsonType))))
				{
					this._jsonType = JsonType.String;
				}
				else
				{
					this._jsonType = JsonType.Variant;
				}
			}

			return _jsonType;
		}

		public static bool IsGuessedDateTime(JsonType jsonType)
		{
			return (jsonType == JsonType.GuessedDate ||
				jsonType == JsonType.GuessedDateTime ||
				jsonType == JsonType.GuessedTime);
		}


        /// <summary>
		/// At the end of processing all the data cases and we have up to a set of random 
		/// values for each column.  The set of unique formats of the values now have to be 
		/// resolved and the all the join ANDs performed.  This is the final phase to infer a type
		/// from samples, if a type could not be inferred earlier.  Also, account for the fact that 
		/// by this time, the VALUES could already be converted to the more interesting 
		/// inferred type.
		/// </summary>
		public void InferTypeBasedOnSamples()
		{
			// Null once inference has already run, so a second call does nothing.
			if (sampleList == null)
				return;

			// Only String columns are re-inferred; other types keep their samples until they are
			// dropped below.
			if (this.JsonType == JsonType.String)
			{
				string candidateFormat = null;
				JsonType candidateType = JsonType.String;
				for (int i = 0; i < this.sampleList.Count; i++)
				{
                    string sample = (string)sampleList[i];

					// see if the format matches this date format and the format is the same as
					// that identified previously if so validated as a match
					if (candidateType == JsonType.String || candidateFormat != null)
					{
						if (DateTimeFormatMatcher.FormatForDateTime(sample) is string format)
						{
							if (candidateFormat != null)
							{
								// formats mismatch so fall back to a string type
								if (candidateFormat != format)
									return;
							}
							else
							{
								candidateType = ColumnInfo.JsonTypeForDateTimeFormat(format);
								candidateFormat = format;
							}
						}
						else if (candidateFormat != null)
						{
							// No format parsed the value
							return;
						}
					}

					// if we don't detected a date if so see if it is a number. A non-number anywhere
					// keeps the column as a string.
					if (candidateFormat == null)
					{
						if (NativeStringUtility.IsCultureInvariantNumber(sample))
						{
							candidateType = JsonType.Float;
						}
						else
						{
							// A non-number before or after the numbers keeps String.
							return;
						}
					}
				}

				this.JsonType = candidateType;
				this.guessedDateTimeFormat = candidateFormat;
			}

			// no longer needed - no samples to be had
			this.sampleList = null;
		}

		[SuppressMessage("Style", "IDE0066:Convert switch statement to expression", Justification = "<Pending>")]
		public static JsonType JsonTypeForDateTimeFormat(string format)
        {
            // Maps Date and Time to their guessed types; every other result, DateTime included,
            // gives GuessedDateTime.
            switch (DateTimeFormatMatcher.DashboardTypeTypeForDateTimeFormat(format))
            {
                case DashboardDataType.Date:
                    return JsonType.GuessedDate;
                case DashboardDataType.Time:
                    return JsonType.GuessedTime;
                default:
                    return JsonType.GuessedDateTime;
            }
        }
        #endregion //Methods
    }
}
