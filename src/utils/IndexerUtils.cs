using System;
using System.IO;
using System.Security.Cryptography;

namespace utils
{
    public static class IndexerUtils
    {
        /// <summary>
        /// The file's MD5 as lowercase hex, as the asset index lists it.
        /// </summary>
        public static string CalculateMd5(string filePath)
        {
            using (var stream = File.OpenRead(filePath))
            using (var md5 = MD5.Create())
            {
                return Convert.ToHexString(md5.ComputeHash(stream)).ToLowerInvariant();
            }
        }
    }
}
