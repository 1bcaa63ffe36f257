/*
 * Reads the JWT claims sub, iss, exp, oid, aud, email, unique_name and scp into properties once,
 * when the object is created. Decode starts from a raw token and gets its payload JSON from
 * TokenState.ConvertPayloadToJSON, while JWT starts from a JSON object passed through CloneJSON.
 * The private constructor sends both through Create.
 */
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class JWTDecoder
	{
		private CPJSONObject json;

		public string Sub { get; private set; }
		public string Iss { get; private set; }
		public long Exp { get; private set; }
		public string OID { get; private set; }
		public string Aud { get; private set; }
		public string Email { get; private set; }
		public string UniqueName { get; private set; }
		public string Scp { get; private set; }

		/// <summary>
		/// Each read returns a new CloneJSON result of the claim object.
		/// </summary>
		public CPJSONObject Json
		{
			get
			{
				return json.CloneJSON();
			}
		}

		private JWTDecoder()
		{
		}

		public static JWTDecoder Decode(string token)
		{
			return Create(TokenState.ConvertPayloadToJSON(token));
		}

		public static JWTDecoder JWT(CPJSONObject json)
		{
			return Create(json.CloneJSON());
		}

		private static JWTDecoder Create(CPJSONObject json)
		{
			return new JWTDecoder()
			{
				json = json,
				Sub = json.ResolveStringForKey("sub"),
				Iss = json.ResolveStringForKey("iss"),
				Exp = json.ResolveLongForKey("exp"),
				OID = json.ResolveStringForKey("oid"),
				Aud = json.ResolveStringForKey("aud"),
				Email = json.ResolveStringForKey("email"),
				UniqueName = json.ResolveStringForKey("unique_name"),
				Scp = json.ResolveStringForKey("scp")
			};
		}
	}

}
