using System;
using System.IO;
namespace Infragistics
{
/// <summary>
/// Builds a multipart/form-data body from string attributes plus one file. Each attribute becomes
/// its own part, and the file part named "file" always comes last.
/// </summary>
public class MultipartFormDataBuilder
{
	private string _boundary;
	private long _contentLength;
	private CPList _parts = new CPList();
	/// <summary>
	/// Attribute values are cast to string, so a non-string value throws InvalidCastException. With
	/// an empty attributes dictionary, the body holds only the file part.
	/// </summary>
	public static MultipartFormDataBuilder Build(string boundary, CPDictionary attributes, string filePath, string fileMimeType, string filename)
	{
		MultipartFormDataBuilder multipartFormDataBuilder = new MultipartFormDataBuilder();
		multipartFormDataBuilder._boundary = boundary;
		CPList keys = NativeDictionaryUtility.GetKeys(attributes);
		for (int i = 0; i < keys.Count; i++)
		{
			string text = (string)keys[i];
			MultipartFormDataPart multipartFormDataPart = new MultipartFormDataPart();
			multipartFormDataPart.Name = text;
			multipartFormDataPart.Value = (string)attributes[text];
			multipartFormDataBuilder._parts.Add(multipartFormDataPart);
		}
		MultipartFormDataPart multipartFormDataPart2 = new MultipartFormDataPart();
		multipartFormDataPart2.Name = "file";
		multipartFormDataPart2.FilePath = filePath;
		multipartFormDataPart2.FileName = filename;
		multipartFormDataPart2.ContentType = fileMimeType;
		multipartFormDataBuilder._parts.Add(multipartFormDataPart2);
		return multipartFormDataBuilder;
	}
	private MultipartFormDataBuilder()
	{
	}
	/// <summary>
	/// Each part is framed as boundary line, part bytes, CRLF, and the closing boundary ends the
	/// body. With boundary "abc" and no attributes the result is "--abc\r\n" + file part +
	/// "\r\n--abc--\r\n".
	/// </summary>
	public Array ToData()
	{
		NativeRequestUtility nativeRequestUtility = NativeRequestUtility.Utility();
		Array array = NativeStringUtility.UTF8EncodeString("");
		for (int i = 0; i < _parts.Count; i++)
		{
			array = nativeRequestUtility.AppendStringToNativeData(array, GetBoundaryLine());
			array = nativeRequestUtility.AppendNativeData(array, ((MultipartFormDataPart)_parts[i]).ToData());
			array = nativeRequestUtility.AppendStringToNativeData(array, "\r\n");
		}
		array = nativeRequestUtility.AppendStringToNativeData(array, GetLastBoundaryLine());
		return array;
	}
	/// <summary>
	/// Only this method sets ContentLength; until it runs, ContentLength reads 0. The length is
	/// summed in UTF-8 bytes so it matches the streamed bytes.
	/// </summary>
	public Stream ToInputStream()
	{
		NativeRequestUtility nativeRequestUtility = NativeRequestUtility.Utility();
		CPList cPList = new CPList();
		long num = 0L;
		for (int i = 0; i < _parts.Count; i++)
		{
			string boundaryLine = GetBoundaryLine();
			cPList.Add(nativeRequestUtility.GetStringInputStream(boundaryLine));
			num += NativeStringUtility.LengthOfBytesUsingUTF8Encoding(boundaryLine);
			MultipartFormDataPart multipartFormDataPart = (MultipartFormDataPart)_parts[i];
			cPList.Add(multipartFormDataPart.ToInputStream());
			num += multipartFormDataPart.ContentLength;
			cPList.Add(nativeRequestUtility.GetStringInputStream("\r\n"));
			// The CRLF after each part is 2 bytes.
			num += 2L;
		}
		string lastBoundaryLine = GetLastBoundaryLine();
		cPList.Add(nativeRequestUtility.GetStringInputStream(lastBoundaryLine));
		num += NativeStringUtility.LengthOfBytesUsingUTF8Encoding(lastBoundaryLine);
		_contentLength = num;
		return nativeRequestUtility.GetSequenceInputStream(cPList);
	}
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
