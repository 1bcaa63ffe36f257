// Part of the stand-in cloud server: reads a multipart/form-data body into its text fields and
// its one file part.
using System;
using System.Collections.Generic;
using System.Text;

namespace CloudServerStub
{
	internal sealed class Multipart
	{
		private readonly Dictionary<string, string> _fields = new Dictionary<string, string>();

		public byte[] File { get; private set; }
		public string FileName { get; private set; }

		public string Text(string name) => _fields.GetValueOrDefault(name);

		public static Multipart Parse(string contentType, byte[] body)
		{
			Multipart result = new Multipart();
			int b = contentType.IndexOf("boundary=", StringComparison.Ordinal);
			byte[] delimiter = Encoding.ASCII.GetBytes("--" + contentType.Substring(b + 9).Trim('"'));
			int pos = IndexOf(body, delimiter, 0);
			while (pos >= 0)
			{
				int start = pos + delimiter.Length;
				if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-')
					break;
				start += 2; // CRLF after the boundary line
				int next = IndexOf(body, delimiter, start);
				if (next < 0)
					break;
				int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
				string headers = Encoding.UTF8.GetString(body, start, headerEnd - start);
				int dataStart = headerEnd + 4;
				int dataLength = next - 2 - dataStart; // CRLF before the next boundary
				byte[] data = new byte[dataLength];
				Array.Copy(body, dataStart, data, 0, dataLength);
				string name = Attribute(headers, "name");
				string fileName = Attribute(headers, "filename");
				if (fileName != null)
				{
					// Only the last part with a filename is kept, though form-data may carry
					// several file parts.
					result.File = data;
					result.FileName = fileName;
				}
				else if (name != null)
				{
					result._fields[name] = Encoding.UTF8.GetString(data);
				}
				pos = next;
			}
			return result;
		}

		private static string Attribute(string headers, string name)
		{
			string key = "; " + name + "=\"";
			int i = headers.IndexOf(key, StringComparison.OrdinalIgnoreCase);
			if (i < 0)
				return null;
			i += key.Length;
			return headers.Substring(i, headers.IndexOf('"', i) - i);
		}

		private static int IndexOf(byte[] data, byte[] pattern, int from)
		{
			for (int i = from; i <= data.Length - pattern.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j])
					j++;
				if (j == pattern.Length)
					return i;
			}
			return -1;
		}
	}
}
