/*
 * Percent-encodes a string for one URI component by turning it into UTF-8 bytes and keeping or
 * escaping each byte by the rules of the chosen component type.
 */
using System.Text;

namespace Infragistics
{
    /// <summary>
    /// Percent-encodes one component of a hierarchical URI (RFC 3986): every UTF-8 byte that the
    /// component does not allow as is becomes %XX.
    /// </summary>
    public static class HierarchicalUriComponents
    {
        public enum Type
        {
            PATH,
            PATH_SEGMENT,
            QUERY_PARAM
        }

        public static string EncodeUriComponent(string source, Type type)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(source);
            StringBuilder sb = new StringBuilder(bytes.Length);
            foreach (byte b in bytes)
            {
                // Each byte is widened to a char, so every byte from 0x80 up lies outside all
                // allowed sets: "é" (UTF-8 C3 A9) becomes "%C3%A9", and a space becomes "%20".
                if (IsAllowed((char)b, type))
                {
                    sb.Append((char)b);
                }
                else
                {
                    sb.Append('%').Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }

        private static bool IsAllowed(char c, Type type)
        {
            switch (type)
            {
                case Type.PATH:
                    return IsPchar(c) || c == '/';
                case Type.QUERY_PARAM:
                    // IsPchar allows these three, but they would split or change query parameters,
                    // so they are escaped here: "a=b" becomes "a%3Db".
                    if (c == '=' || c == '&' || c == '+')
                    {
                        return false;
                    }
                    return IsPchar(c) || c == '/' || c == '?';
                // PATH_SEGMENT lands here, so '/' becomes "%2F" in a segment while PATH keeps it.
                default:
                    return IsPchar(c);
            }
        }

        private static bool IsPchar(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')
                || "-._~!$&'()*+,;=:@".IndexOf(c) >= 0;
        }
    }
}
