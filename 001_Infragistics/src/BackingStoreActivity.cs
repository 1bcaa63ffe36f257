/*
 * Models a recorded activity: each BackingStoreActivity carries a list of GoogleAnalyticsActivity
 * entries, a localization key with up to two positional parameters, notification template data,
 * and raw date and duration values. Every constructor first builds a one-entry analytics list
 * through a CreateAnalyticsLog overload, then sets the key and a fresh parameter list. The static
 * strings are prefixes and placeholders used in localization parameters.
 */
namespace Infragistics
{
	/// <summary>
	/// Holds two public content fields with no behavior; the parameterless constructor leaves both
	/// null.
	/// </summary>
	public class GoogleAnalyticsProperties
	{
		public string ContentType;
		public string ContentLocation;
		public GoogleAnalyticsProperties() { }
	}

	/// <summary>
	/// One analytics entry. Every constructor routes through the three-argument one, so label,
	/// value and action are always assigned, while category and value description are set only by
	/// the longer overloads.
	/// </summary>
	public class GoogleAnalyticsActivity
	{
		public string GoogleAnalyticsLabel;
		public int? GoogleAnalyticsValue;
		public string GoogleAnalyticsValueDesc;
		public string GoogleAnalyticsAction;
		public string GoogleAnalyticsCategory;
		public GoogleAnalyticsActivity(string label, int? value, string action)
		{
			this.GoogleAnalyticsLabel = label;
			this.GoogleAnalyticsValue = value;
			this.GoogleAnalyticsAction = action;
		}
		public GoogleAnalyticsActivity(string label, int? value, string valueDesc, string action) : this(label, value, action)
		{
			this.GoogleAnalyticsValueDesc = valueDesc;
		}

		/// <summary>
		/// Category and value description are assigned here because the chained constructor has no
		/// parameters for them; the chained call runs first.
		/// </summary>
		public GoogleAnalyticsActivity(string category, string label, int? value, string valueDesc, string action) : this(label, value, action)
		{
			this.GoogleAnalyticsCategory = category;
			this.GoogleAnalyticsValueDesc = valueDesc;
		}
	}

	public class BackingStoreActivity
	{
		private static BackingStoreActivity _empty;
		/// <summary>
		/// Replaced by a new list on every constructor run. Callers that need several entries
		/// assign a prebuilt list afterwards, as CreateBackingStoreActivityForAnalytics does.
		/// </summary>
		public CPList GoogleAnalyticsActivities;
		public string LocalizationKey;
		public string SummaryLocalizationKey;
		public string YouSpecificLocalizationKey;
		public string AboutYouSpecificTextLocalizationKey;
		public CPList LocalizationParams; // Use append, or make sure to initialize prior to set.
		public string NotificationTemplateKey;
		public string NotificationItemID;
		public CPJSONObject Summary;
		public CPJSONObject NoficationTemplateMessageParameters;
		public string OverrideUserId;

		/// <summary>
		/// These start at zero and the local flags at false. No constructor sets them, so callers
		/// assign them directly.
		/// </summary>
		public long ActivtyDateValue = 0;
		public bool ActivtyDateIsLocal = false;
		public long ActivtyDateFromValue = 0;
		public bool ActivtyDateFromIsLocal = false;
		public long ActivtyDurationValue = 0;
		public long ActivtyDurationFromValue = 0;

		/// <summary>
		/// Built on first read with a null label and key. The same instance is returned on every
		/// later read, so its public fields are shared by every caller.
		/// </summary>
		public static BackingStoreActivity Empty
		{
			get
			{
				if (_empty == null)
				{
					_empty = new BackingStoreActivity(null, null);
				}
				return _empty;
			}
		}

		/// <summary>
		/// No parameters are added, so LocalizationParams is an empty list rather than null.
		/// </summary>
		public BackingStoreActivity(string analyticsLabel, string locKey)
		{
			this.CreateAnalyticsLog(analyticsLabel, null);
			this.LocalizationKey = locKey;
			this.LocalizationParams = new CPList();
		}

		public BackingStoreActivity(string analyticsLabel, string locKey, string param1)
		{
			this.CreateAnalyticsLog(analyticsLabel, null);
			this.LocalizationKey = locKey;
			this.LocalizationParams = new CPList();
			if (param1 != null)
				this.LocalizationParams.Add(param1);
		}

		/// <summary>
		/// param2 is checked only when param1 is present, so a later parameter never appears
		/// without an earlier one: (null, "b") gives an empty list, ("a", null) gives one item,
		/// ("a", "b") gives two.
		/// </summary>
		public BackingStoreActivity(string analyticsLabel, string locKey, string param1, string param2)
		{
			this.CreateAnalyticsLog(analyticsLabel, null);
			this.LocalizationKey = locKey;
			this.LocalizationParams = new CPList();
			if (param1 != null)
			{
				this.LocalizationParams.Add(param1);

				if (param2 != null)
					this.LocalizationParams.Add(param2);
			}
		}

		/// <summary>
		/// Same parameter rule as above; the analytics entry also records the action.
		/// </summary>
		public BackingStoreActivity(string analyticsAction, string analyticsLabel, string locKey, string param1, string param2)
		{
			this.CreateAnalyticsLog(analyticsAction, analyticsLabel, null);
			this.LocalizationKey = locKey;
			this.LocalizationParams = new CPList();
			if (param1 != null)
			{
				this.LocalizationParams.Add(param1);

				if (param2 != null)
					this.LocalizationParams.Add(param2);
			}
		}

		public BackingStoreActivity(string analyticsAction, string analyticsLabel, string analyticsValueDesc, string locKey, string param1, string param2)
		{
			this.CreateAnalyticsLog(analyticsAction, analyticsLabel, null, analyticsValueDesc);
			this.LocalizationKey = locKey;
			this.LocalizationParams = new CPList();
			if (param1 != null)
			{
				this.LocalizationParams.Add(param1);

				if (param2 != null)
					this.LocalizationParams.Add(param2);
			}

		}

		/// <summary>
		/// Category reaches the entry through the five-argument CreateAnalyticsLog. As in every
		/// constructor here, the analytics value is null.
		/// </summary>
		public BackingStoreActivity(string analyticsCategory, string analyticsAction, string analyticsLabel, string analyticsValueDesc, string locKey, string param1, string param2)
		{
			this.CreateAnalyticsLog(analyticsCategory, analyticsAction, analyticsLabel, null, analyticsValueDesc);
			this.LocalizationKey = locKey;
			this.LocalizationParams = new CPList();
			if (param1 != null)
			{
				this.LocalizationParams.Add(param1);

				if (param2 != null)
					this.LocalizationParams.Add(param2);
			}
		}

		/// <summary>
		/// The constructor first creates a one-entry list with a null label, and the next line
		/// replaces it with the caller's list. When param1 is null, the empty list made by the
		/// constructor is kept; otherwise a new list holds param1 and, if present, param2.
		/// </summary>
		public static BackingStoreActivity CreateBackingStoreActivityForAnalytics(CPList activities, string locKey, string param1, string param2)
		{
			BackingStoreActivity act = new BackingStoreActivity(null, locKey); //with null analytics - we set it via GoogleAnalyticsActivities
			act.GoogleAnalyticsActivities = activities;
			if (param1 != null)
			{
				act.LocalizationParams = new CPList();
				act.LocalizationParams.Add(param1);
				if (param2 != null)
					act.LocalizationParams.Add(param2);
			}

			return act;
		}

		// Localize paramenters
		public static string LocalizationParameterMemberPrefix = "member:";
		public static string	LocalizationParameterMemberListPrefix = "memberl:";
		public static string	LocalizationParameterMemberSetPrefix = "memberset:";
		public static string LocalizationParameterDocTypeLowerPrefix = "dtl:";

		// Xplat for client side display
		public static string LocalizationParameterLocKeyPrefix = "[LOC]";
		public static string LocalizationParameterDatePlaceHolder = "[DATE]";
		public static string LocalizationParameterDurationPlaceHolder = "[DUR]";
		public static string LocalizationParameterDurationFromPlaceHolder = "[DURFROM]";
		public static string LocalizationParameterDateTimePlaceHolder = "[DT]";
		public static string LocalizationParameterDateTimeFromPlaceHolder = "[DTFROM]";


		/// <summary>
		/// Each overload builds one entry and assigns a new list, discarding any entries that were
		/// there before.
		/// </summary>
		private void CreateAnalyticsLog(string analyticsLabel, int? analyticsValue)
		{
			CreateAnalyticsLog(null, analyticsLabel, analyticsValue);
		}

		private void CreateAnalyticsLog(string analyticsAction, string analyticsLabel, int? analyticsValue)
		{
			GoogleAnalyticsActivity log = new GoogleAnalyticsActivity(analyticsLabel, analyticsValue, analyticsAction);
			this.GoogleAnalyticsActivities = new CPList();
			this.GoogleAnalyticsActivities.Add(log);
		}

		private void CreateAnalyticsLog(string analyticsAction, string analyticsLabel, int? analyticsValue, string analyticsValueDesc)
		{
			GoogleAnalyticsActivity log = new GoogleAnalyticsActivity(analyticsLabel, analyticsValue, analyticsValueDesc, analyticsAction);
			this.GoogleAnalyticsActivities = new CPList();
			this.GoogleAnalyticsActivities.Add(log);
		}

		private void CreateAnalyticsLog(string analyticsCategory, string analyticsAction, string analyticsLabel, int? analyticsValue, string analyticsValueDesc)
		{
			GoogleAnalyticsActivity log = new GoogleAnalyticsActivity(analyticsCategory, analyticsLabel, analyticsValue, analyticsValueDesc, analyticsAction);
			this.GoogleAnalyticsActivities = new CPList();
			this.GoogleAnalyticsActivities.Add(log);
		}

		/// <summary>
		/// Mutates the given activity in place and returns the same reference, so the call can wrap
		/// a constructor expression. A null activity throws NullReferenceException.
		/// </summary>
		public static BackingStoreActivity AddNotificationTemplateInfo(BackingStoreActivity activity, string templateKey, CPJSONObject messageParams)
		{
			activity.NotificationTemplateKey = templateKey;
			activity.NoficationTemplateMessageParameters = messageParams;
			return activity;
		}
	}
}
