/*
 * Builds the canonical request, hashes it into the string to sign, derives a per-day signing key
 * through a chain of HMACs and writes the signature into the Authorization header. X-Amz-Date is
 * added before the headers are collected, so that header is itself signed. date and amzDate come
 * from one UtcNow reading, so the scope and the timestamp always agree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Infragistics
{
	/// <summary>
	/// Signs a request with AWS Signature Version 4: adds X-Amz-Date and an Authorization header
	/// computed over the method, path, query, the host, content-type and x-amz-* headers and the
	/// body hash, scoped to the date, region and service of the client config.
	/// </summary>
	public class AWS4Signer
	{
		private const string Algorithm = "AWS4-HMAC-SHA256";

		public void Sign(AWSRequestAdapter request, ClientConfig clientConfig, string accessKey, string secret)
		{
			DateTime now = DateTime.UtcNow;
			string amzDate = now.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
			string date = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
			request.AddHeader("X-Amz-Date", amzDate);

			Uri uri = request.Endpoint;
			var headers = new SortedDictionary<string, string>(StringComparer.Ordinal);
			// The port is added only when it is not the scheme's default, for example host:8080.
			// The ordinal sorted dictionary yields the lowercase, byte-ordered header list that
			// both canonicalHeaders and signedHeaders need.
			headers["host"] = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
			CPDictionary requestHeaders = request.Headers;
			foreach (string key in NativeDictionaryUtility.GetKeys(requestHeaders))
			{
				string name = key.ToLowerInvariant();
				// Only content-type and x-amz-* headers are signed; any other request header is
				// sent unsigned.
				if (name == "content-type" || name.StartsWith("x-amz-"))
					headers[name] = ((string)requestHeaders[key]).Trim();
			}
			string signedHeaders = string.Join(";", headers.Keys);
			string canonicalHeaders = string.Concat(headers.Select(h => h.Key + ":" + h.Value + "\n"));

			string query = uri.Query.TrimStart('?');
			// A query of b=2&a becomes a=&b=2: bare keys gain '=' and the pairs sort ordinally.
			// Values are used as they appear in the URL, without re-encoding.
			string canonicalQuery = query.Length == 0 ? "" : string.Join("&", query.Split('&')
				.Select(p => p.Contains('=') ? p : p + "=")
				.OrderBy(p => p, StringComparer.Ordinal));

			string canonicalRequest = request.HttpMethod + "\n" + uri.AbsolutePath + "\n" + canonicalQuery + "\n"
				+ canonicalHeaders + "\n" + signedHeaders + "\n" + Hex(SHA256.HashData(request.Content));
			string scope = date + "/" + clientConfig.RegionSystemName + "/" + clientConfig.AuthenticationServiceName + "/aws4_request";
			string stringToSign = Algorithm + "\n" + amzDate + "\n" + scope + "\n" + Hex(SHA256.HashData(Encoding.UTF8.GetBytes(canonicalRequest)));

			// The secret prefixed with AWS4 keys the HMAC of the date, and each output keys the
			// next step: region, then service, then the literal aws4_request.
			byte[] signingKey = Hmac(Encoding.UTF8.GetBytes("AWS4" + secret), date);
			signingKey = Hmac(signingKey, clientConfig.RegionSystemName);
			signingKey = Hmac(signingKey, clientConfig.AuthenticationServiceName);
			signingKey = Hmac(signingKey, "aws4_request");
			string signature = Hex(Hmac(signingKey, stringToSign));

			request.AddHeader("Authorization", Algorithm + " Credential=" + accessKey + "/" + scope
				+ ", SignedHeaders=" + signedHeaders + ", Signature=" + signature);
		}

		private static byte[] Hmac(byte[] key, string data)
		{
			return HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(data));
		}

		private static string Hex(byte[] data)
		{
			return Convert.ToHexString(data).ToLowerInvariant();
		}
	}
}
