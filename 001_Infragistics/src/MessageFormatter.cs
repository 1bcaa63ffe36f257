/*
 * Fills {} placeholders in a pattern with arguments in order. Format finds each "{}" from the
 * current position, copies the text before it and appends the next argument. A backslash before
 * the brace makes it literal, and a double backslash leaves one backslash before the argument.
 * Extra arguments are ignored, and extra placeholders stay as text.
 */
using System;

namespace Infragistics
{
    public class MessageFormatter
    {
        private static readonly char DELIM_START = '{';
        private static readonly string DELIM_STR = "{}";
        private static readonly char ESCAPE_CHAR = '\\';

        public static string Format(string messagePattern, object[] argArray)
        {
            if (messagePattern == null)
            {
                return null;
            }

            // When there are no arguments the pattern is returned unchanged, braces included.
            if (argArray == null || argArray.Length == 0)
            {
                return messagePattern;
            }

            int i = 0;
            int j;
            var sbuf = NativeStringUtility.CreateStringBuilder(messagePattern.Length + 50);
            for (int L = 0; L < argArray.Length; L++)
            {
                j = NativeStringUtility.IndexOf(messagePattern, DELIM_STR, i);

                if (j == -1)
                {
                    // If no placeholder was found at all the original string is returned;
                    // otherwise the text after the last one is appended.
                    if (i == 0)
                    {
                        return messagePattern;
                    }
                    else
                    {
                        NativeStringUtility.Append(sbuf, messagePattern, i, messagePattern.Length - i);
                        return NativeStringUtility.GetStringFromBuilder(sbuf);
                    }
                }
                else
                {
                    if (IsEscapedDelimeter(messagePattern, j))
                    {
                        if (!IsDoubleEscaped(messagePattern, j))
                        {
                            // The backslash is dropped and a literal brace is written, and
                            // scanning resumes at the closing brace, so "\{}" prints "{}". The
                            // decrement makes the loop reuse the same argument for the next
                            // placeholder.
                            L--; // DELIM_START was escaped, thus should not be incremented
                            NativeStringUtility.Append(sbuf, messagePattern, i, j - 1 - i);
                            sbuf.Append(DELIM_START);
                            i = j + 1;
                        }
                        else
                        {
                            // The escape character preceding the delimiter start is
                            // itself escaped: "abc x:\\{}"
                            // we have to consume one backward slash
                            NativeStringUtility.Append(sbuf, messagePattern, i, j - 1 - i);
                            AppendParameter(sbuf, argArray[L]);
                            i = j + 2;
                        }
                    }
                    else
                    {
                        // normal case
                        NativeStringUtility.Append(sbuf, messagePattern, i, j - i);
                        AppendParameter(sbuf, argArray[L]);
                        i = j + 2;
                    }
                }
            }

            // append the characters following the last {} pair.
            NativeStringUtility.Append(sbuf, messagePattern, i, messagePattern.Length - i);
            return NativeStringUtility.GetStringFromBuilder(sbuf);
        }

        private static bool IsEscapedDelimeter(string messagePattern, int delimeterStartIndex)
        {
            if (delimeterStartIndex == 0)
            {
                return false;
            }

            if (NativeStringUtility.CharAt(messagePattern, delimeterStartIndex - 1) == ESCAPE_CHAR)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool IsDoubleEscaped(string messagePattern, int delimeterStartIndex)
        {
            // Needs at least two characters before the brace; it is checked only after one
            // backslash was found.
            if (delimeterStartIndex >= 2 && NativeStringUtility.CharAt(messagePattern, delimeterStartIndex - 2) == ESCAPE_CHAR)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static void AppendParameter(System.Text.StringBuilder sbuf, object o)
        {
            if (o == null)
            {
                sbuf.Append("null");
                return;
            }

            SafeObjectAppend(sbuf, o);
        }

        private static void SafeObjectAppend(System.Text.StringBuilder sbuf, object o)
        {
            try
            {
                string oAsString;
                // A CPList prints as its items joined with ", ". Any exception during conversion
                // is caught and replaced by the marker text, so a failing ToString never stops the
                // message.
                if (o is CPList)
                {
                    oAsString = ArrayUtility.Join((CPList)o, ", ");
                }
                else
                {
                    oAsString = o.ToString();
                }

                sbuf.Append(oAsString);
            }
            catch
            {
                sbuf.Append("[FAILED toString()]");
            }
        }
    }
}
