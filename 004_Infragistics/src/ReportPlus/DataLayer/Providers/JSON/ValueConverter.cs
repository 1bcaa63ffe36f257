/*
 * Declares JSON value kinds, including guessed date and time forms, and a one-method converter
 * from one untyped value to another.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
    public enum JsonType
    {
        Unknown,
        Variant,
        Dictionary,
        Array,
        Float,
        Integer,
        String,
        Boolean,
        GuessedDateTime,
        GuessedDate,
        GuessedTime,
    }
  public interface ValueConverter
  {
    object Convert(object v);
  }
}
