/*
 * Turns a JSON stream into a series of callbacks on a JsonPushEventHandler, one for each token,
 * framed by a start-document call and an end-document call. The public Parse overloads run without
 * cancellation, while Parse2 also takes a CancellationSignal. All of them go through the private
 * wrapper, which turns any exception into a false result plus an optional CPError, and which also
 * returns false when the signal was cancelled. The reading loop checks the signal after each
 * token, so stopping early skips the end-document callback.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace Infragistics
{
    public class JsonPushParser
    {
        /** Returns true if the read is a success falsei in case of any exceptions. */
        public static bool Parse(Stream stream, JsonPushEventHandler eventHandler, ErrorBlock errorHandler)
        {
            // The error handler may be null, in which case a failure is reported only through the
            // false return.
            return Parse(stream, eventHandler, errorHandler, null);
        }

        public static bool Parse(Stream stream, JsonPushEventHandler eventHandler)
        {
            return Parse(stream, eventHandler, null, null);
        }

        private static bool Parse(Stream stream, JsonPushEventHandler eventHandler, ErrorBlock errorHandler,
            CancellationSignal cancellationSignal)
        {
            // Any exception from reading or from a handler callback ends parsing at that point,
            // and callbacks already delivered are not undone.
            try
            {
                Parse(stream, eventHandler, cancellationSignal);
            }
            catch (Exception e)
            {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(new CPError("Failed to parse Json", e));
                }

                return false;
            }

            // A cancelled run returns false even though no exception occurred, so the result alone
            // can't tell cancellation apart from a failed read.
            if (cancellationSignal != null && cancellationSignal.IsCancelled())
            {
                return false;
            }

            return true;
        }

        /** parses the contents of the stream until finished callbacks can return false to cancel the parsing */
        private static void Parse(Stream stream, JsonPushEventHandler eventHandler,
            CancellationSignal cancellationSignal)
        {
            // Disposing the StreamReader also closes the caller's stream, so the stream can't be
            // reused after this call.
            using (StreamReader sr = new StreamReader(stream))
            using (var reader = new JsonTextReader(sr))
            {   
                // Need to set this or the date string will get converted to a DateTime object
                reader.DateParseHandling = DateParseHandling.None;
                
                eventHandler.DidStartDocument();
                
                while (reader.Read())
                {

                    switch (reader.TokenType)
                    {
                        case JsonToken.StartObject:
                            eventHandler.DidStartDictionary();
                            break;
                        case JsonToken.EndObject:
                            eventHandler.DidEndDictionary();
                            break;
                        case JsonToken.StartArray:
                            eventHandler.DidStartArray();
                            break;
                        case JsonToken.EndArray:
                            eventHandler.DidEndArray();
                            break;
                        case JsonToken.PropertyName:
                            eventHandler.DidMapKey(reader.Value as string);
                            break;
                        case JsonToken.Null:
                            eventHandler.DidAddNull();
                            break;
                        case JsonToken.Boolean:
                            eventHandler.DidAddBoolean((bool)reader.Value);
                            break;
                        case JsonToken.Float:
                            // Json.NET yields Float values as double and Integer values as long,
                            // so these casts match; an integer too large for long arrives as a
                            // BigInteger, the cast throws, and the wrapper returns false.
                            eventHandler.DidAddFloat((double) reader.Value);
                            break;
                        case JsonToken.Integer:
                            eventHandler.DidAddInteger((long) reader.Value);
                            break;
                        case JsonToken.String:
                            eventHandler.DidAddString((string)reader.Value);
                            break;
                        default:
                            // Tokens such as comments are only logged and produce no callback.
                            _logger.Debug("Unexpected json token {}", reader.TokenType);
                            break;
                    }

                    // The signal is checked after the callback, so the event that set it is still
                    // delivered; cancelling during DidMapKey stops before the key's value and
                    // before DidEndDocument.
                    if (cancellationSignal != null && cancellationSignal.IsCancelled())
                    {
                        return;
                    }
                }

                eventHandler.DidEndDocument();
            }
        }
        
        /* Really changes return true if good and false if it fails. */
        public static bool Parse2(Stream stream, JsonPushEventHandler eventHandler, ErrorBlock errorHandler,
            CancellationSignal cancellationSignal)
        {
            return Parse(stream, eventHandler, errorHandler, cancellationSignal);
        }

        private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("JsonPushParser");
        
    }
}
