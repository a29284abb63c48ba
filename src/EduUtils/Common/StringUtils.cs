using System;
using System.Text;

namespace EduUtils.Common
{
    /// <summary>
    /// String helpers: Base64 of UTF-8 text, the format in which values are stored on disk.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>Encodes the text's UTF-8 bytes as Base64.</summary>
        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        /// <summary>Decodes Base64 back to UTF-8 text; throws FormatException on invalid Base64.</summary>
        public static string Base64Decode(string base64EncodedData)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64EncodedData));
        }
    }
}
