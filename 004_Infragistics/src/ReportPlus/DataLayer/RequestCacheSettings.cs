/*
 * Holds per-request cache switches and two timestamps that limit how old a cached result may be,
 * serialised to and from a dictionary. Both timestamps pass through TruncateMillis on assignment
 * through their setters, so values are compared at whole-second precision. The NotOlderThan getter
 * combines the stored limit with the resource's last-modified time, using
 * DataLayerUtility.CompareCacheDates when both are set. The private constructor keeps creation to
 * the JSON constructor and the two factories.
 */
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
  {
    public class RequestCacheSettings
      {
       
      private DateTime? _notOlderThan;
      private DateTime? _resourceLastModified;

      public bool Refresh { get; set; }
      public bool SkipCache { get; set; }
      public bool SkipDatasetCache { get; set; }
      public bool SkipDataCache { get; set; }
      public bool SkipResourceCache { get; set; }
      public DateTime? NotOlderThan
        {
        // if either one of the dates is null, return the one that has a value
        // if no date is null, return the later date
        get
          {
          // The NativeNullableUtility helpers test and unwrap the nullable dates here, instead of
          // HasValue and Value.
          bool resourceLastModifiedIsNull = NativeNullableUtility.IsNullDateTime(_resourceLastModified);
          bool notOlderThanIsNull = NativeNullableUtility.IsNullDateTime(_notOlderThan);
          if (resourceLastModifiedIsNull || notOlderThanIsNull)
            {
            return !notOlderThanIsNull ? _notOlderThan : _resourceLastModified;
            }

          DateTime notOlderThanUnwrapped = NativeNullableUtility.UnwrapDateTime(_notOlderThan);
          DateTime resourceLastModifiedUnwrapped = NativeNullableUtility.UnwrapDateTime(_resourceLastModified);
          // When CompareCacheDates returns zero, _notOlderThan wins the tie.
          return DataLayerUtility.CompareCacheDates(notOlderThanUnwrapped, resourceLastModifiedUnwrapped) >= 0 ?
              _notOlderThan :
              _resourceLastModified;
          }
        set
          {
          // Only the stored limit changes here, so reading the property back can still return
          // ResourceLastModified if that date wins the comparison.
          _notOlderThan = TruncateMillis(value);
          }
        }
      public DateTime? ResourceLastModified
        {
        get
          {
          return _resourceLastModified;
          }
        set
          {
          _resourceLastModified = TruncateMillis(value);
          }
        }
        
        /// <summary>
        /// Returns null for null input; otherwise the value with its milliseconds removed by
        /// NativeDataLayerUtility.
        /// </summary>
        private static DateTime? TruncateMillis(DateTime? value)
        {
        return NativeNullableUtility.IsNullDateTime(value)
                    ? (DateTime?)null
                    : new DateTime?(NativeDataLayerUtility.TruncateMilliseconds(NativeNullableUtility.UnwrapDateTime(value)));
        }

      private RequestCacheSettings ()
        {
        }

      public RequestCacheSettings ( IReadOnlyDictionary<string, object> json )
        {
        SkipCache = JsonUtility.LoadBool(json, "SkipCache");
        SkipDataCache = JsonUtility.LoadBool(json, "SkipDataCache");
        SkipDatasetCache = JsonUtility.LoadBool(json, "SkipDatasetCache");
        SkipResourceCache = JsonUtility.LoadBool(json, "SkipResourceCache");
        // Assigned through the property, so the loaded value is truncated to seconds.
        // ResourceLastModified on the next line is written to the field directly and keeps
        // whatever precision it was stored with.
        NotOlderThan = JsonUtility.LoadDateTime(json, "NotOlderThan");
        _resourceLastModified = JsonUtility.LoadDateTime(json, "ResourceLastModified");
        Refresh = JsonUtility.LoadBool(json, "Refresh");
        }

      public Dictionary<string, object> ToJson ()
        {
        Dictionary<string, object> result = new Dictionary<string, object>();
        JsonUtility.SaveBool(result, "SkipCache", SkipCache);
        JsonUtility.SaveBool(result, "SkipDataCache", SkipDataCache);
        JsonUtility.SaveBool(result, "SkipDatasetCache", SkipDatasetCache);
        JsonUtility.SaveBool(result, "SkipResourceCache", SkipResourceCache);

        // Saves the combined getter value, not the raw field, so after a load and a save the
        // NotOlderThan key holds the later of the two dates.
        JsonUtility.SaveObject(result, "NotOlderThan", NotOlderThan);
        JsonUtility.SaveObject(result, "ResourceLastModified", _resourceLastModified);

        JsonUtility.SaveObject(result, "Refresh", Refresh);
        return result;
        }

      public static RequestCacheSettings CreateSkipCacheSettings ()
        {
        return new RequestCacheSettings
          {
          SkipCache = true
          };
        }

      /// <summary>
      /// The date passes through the NotOlderThan setter, so it is stored with milliseconds
      /// removed.
      /// </summary>
      public static RequestCacheSettings CreateNotOlderThanSettings ( DateTime notOlder )
        {
        return new RequestCacheSettings
          {
          NotOlderThan = notOlder,
          SkipCache = false
          };
        }
      }
  }
