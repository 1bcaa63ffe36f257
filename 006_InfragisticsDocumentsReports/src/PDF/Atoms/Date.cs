/*
 * Writes a DateTime as a PDF date string: D: followed by year, month, day, hour, minute and
 * second, then a UTC offset. Without an encryptor the text is written as a literal string in
 * parentheses. With one, the same text is built in a memory stream, encrypted with the document's
 * cipher and written as hex between angle brackets.
 */
using Infragistics.Documents.Reports.Utils;
using System;
using System.IO;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Date : IAtom
    {
        private DateTime _value;

        public Date(DateTime value)
        {
            _value = value;
        }

        public void Write(Writer writer)
        {
            Encryptor encryptor = writer.Encryptor;

            // Encrypted bytes can take any value, so they are written as hex, and the writer is
            // switched back to the default format afterwards.
            if (encryptor != null)
            {
                writer.Write("<");
                writer.Format = StreamFormat.Hex;

                MemoryStream stream = new MemoryStream();
                Writer cache = new Writer(stream);

                cache.Write("D:");

                string value;

                int x = _value.Year;

                // Fixed-width formats pad with zeros so each field keeps its position; month 3 is
                // written as 03.
                value = x.ToString("0000");
                cache.Write(value);

                x = _value.Month;

                value = x.ToString("00");
                cache.Write(value);

                x = _value.Day;

                value = x.ToString("00");
                cache.Write(value);

                x = _value.Hour;

                value = x.ToString("00");
                cache.Write(value);

                x = _value.Minute;

                value = x.ToString("00");
                cache.Write(value);

                x = _value.Second;

                value = x.ToString("00");
                cache.Write(value);

                // The offset comes from the local time zone at the moment of writing, not from
                // _value itself.
                DateTime now = DateTime.Now;

                TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(now);

                if (offset.Hours == 0 && offset.Minutes == 0)
                {
                    cache.Write("Z");
                }
                else
                {
                    // Hours and Minutes carry the sign of the offset, so minus thirty minutes
                    // gives Hours 0 and Minutes -30; the Minutes check catches this case and
                    // writes -00'30'. Plus five thirty writes +05'30'.
                    if (offset.Hours > 0 || (offset.Hours == 0 && offset.Minutes > 0))
                    {
                        cache.Write("+");
                    }
                    else
                    {
                        cache.Write("-");
                    }

                    x = Math.Abs(offset.Hours);

                    cache.Write(x.ToString("00"));
                    cache.Write("'");

                    x = Math.Abs(offset.Minutes);

                    cache.Write(x.ToString("00"));
                    cache.Write("'");
                }

                stream.Position = 0;

                // Cipher.Encrypt returns a new stream, which is rewound before it is copied into
                // the writer.
                stream = Cipher.Encrypt(stream, encryptor.Key, encryptor.Document.Cipher);

                stream.Position = 0;

                writer.Write(stream);

                writer.Format = StreamFormat.Default;
                writer.Write(">");
            }
            else
            {
                // The unencrypted text holds only digits, signs, letters and apostrophes, so no
                // escaping is needed inside the parentheses.
                writer.Write("(D:");

                string value;

                int x = _value.Year;

                value = x.ToString("0000");
                writer.Write(value);

                x = _value.Month;

                value = x.ToString("00");
                writer.Write(value);

                x = _value.Day;

                value = x.ToString("00");
                writer.Write(value);

                x = _value.Hour;

                value = x.ToString("00");
                writer.Write(value);

                x = _value.Minute;

                value = x.ToString("00");
                writer.Write(value);

                x = _value.Second;

                value = x.ToString("00");
                writer.Write(value);

                DateTime now = DateTime.Now;

                TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(now);

                if (offset.Hours == 0 && offset.Minutes == 0)
                {
                    writer.Write("Z");
                }
                else
                {
                    if (offset.Hours > 0 || (offset.Hours == 0 && offset.Minutes > 0))
                    {
                        writer.Write("+");
                    }
                    else
                    {
                        writer.Write("-");
                    }

                    x = Math.Abs(offset.Hours);

                    writer.Write(x.ToString("00"));
                    writer.Write("'");

                    x = Math.Abs(offset.Minutes);

                    writer.Write(x.ToString("00"));
                    writer.Write("'");
                }

                writer.Write(")");
            }
        }
    }
}
