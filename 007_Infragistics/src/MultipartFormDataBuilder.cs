/*
 * Builds a multipart/form-data request body from string form fields plus one file. Build collects
 * the parts, each field from the attribute dictionary and then a single part named "file"; ToData
 * concatenates them into one byte array, while ToInputStream chains per-part streams into one
 * sequence stream and records the total byte count. In both outputs every part is preceded by a
 * boundary line and followed by CRLF, and the body ends with the closing boundary.
 */
using System;
using System.IO;
namespace Infragistics
{
public class MultipartFormDataBuilder
{
	private string _boundary;
	private long _contentLength;
	private CPList _parts = new CPList();
	/// <summary>
	/// Field order follows the key order returned by GetKeys; each attribute value is cast to
	/// string, so a non-string value throws InvalidCastException.
	/// </summary>
	public static MultipartFormDataBuilder Build(string boundary, CPDictionary attributes, string filePath, string fileMimeType, string filename)
	{
		MultipartFormDataBuilder builder = new MultipartFormDataBuilder();
		builder._boundary = boundary;
		CPList keys = NativeDictionaryUtility.GetKeys(attributes);
		for (int i = 0; i < keys.Count; i++)
		{
			string key = (string)keys[i];
			MultipartFormDataPart part = new MultipartFormDataPart();
			part.Name = key;
			part.Value = (string)attributes[key];
			builder._parts.Add(part);
		}
		MultipartFormDataPart filePart = new MultipartFormDataPart();
		filePart.Name = "file";
		filePart.FilePath = filePath;
		filePart.FileName = filename;
		filePart.ContentType = fileMimeType;
		builder._parts.Add(filePart);
		return builder;
	}
	private MultipartFormDataBuilder()
	{
	}
	public Array ToData()
	{
		NativeRequestUtility nativeRequestUtility = NativeRequestUtility.Utility();
		Array data = NativeStringUtility.UTF8EncodeString("");
		for (int i = 0; i < _parts.Count; i++)
		{
			data = nativeRequestUtility.AppendStringToNativeData(data, GetBoundaryLine());
			data = nativeRequestUtility.AppendNativeData(data, ((MultipartFormDataPart)_parts[i]).ToData());
			data = nativeRequestUtility.AppendStringToNativeData(data, "\r\n");
		}
		data = nativeRequestUtility.AppendStringToNativeData(data, GetLastBoundaryLine());
		return data;
	}
	/// <summary>
	/// Sums byte lengths alongside the streams: with boundary abc and one 10-byte part, 7 for --abc
	/// plus CRLF, 10 for the part, 2 for CRLF and 9 for --abc-- plus CRLF give 28.
	/// </summary>
	public Stream ToInputStream()
	{
		NativeRequestUtility nativeRequestUtility = NativeRequestUtility.Utility();
		CPList streams = new CPList();
		long length = 0L;
		for (int i = 0; i < _parts.Count; i++)
		{
			string boundaryLine = GetBoundaryLine();
			streams.Add(nativeRequestUtility.GetStringInputStream(boundaryLine));
			length += NativeStringUtility.LengthOfBytesUsingUTF8Encoding(boundaryLine);
			MultipartFormDataPart part = (MultipartFormDataPart)_parts[i];
			streams.Add(part.ToInputStream());
			length += part.ContentLength;
			streams.Add(nativeRequestUtility.GetStringInputStream("\r\n"));
			length += 2L;
		}
		string lastBoundaryLine = GetLastBoundaryLine();
		streams.Add(nativeRequestUtility.GetStringInputStream(lastBoundaryLine));
		length += NativeStringUtility.LengthOfBytesUsingUTF8Encoding(lastBoundaryLine);
		_contentLength = length;
		return nativeRequestUtility.GetSequenceInputStream(streams);
	}
	/// <summary>
	/// Stays 0 until ToInputStream runs; ToData does not set it.
	/// </summary>
	public long ContentLength => _contentLength;
	private string GetBoundaryLine()
	{
		return "--" + _boundary + "\r\n";
	}
	private string GetLastBoundaryLine()
	{
		return "--" + _boundary + "--\r\n";
	}
}
}
