// Stand-in for the maker's framework library: derives ids from strings.
using System.Security.Cryptography;
using System.Text;

namespace GALREVAN.Framework.Common
{
    public static class GuidUtils
    {
        /// <summary>
        /// The same string always gives the same Guid: the MD5 hash of its UTF-8 bytes.
        /// </summary>
        public static Guid GenerateGuidFromString(string value)
        {
            return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(value)));
        }
    }
}
