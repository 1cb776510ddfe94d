using System.IO;

namespace CYBEVIO.Data
{
    /// <summary>
    /// Checks on files kept on disk.
    /// </summary>
    public class HardData
    {
        /// <summary>
        /// A checksum of the file's bytes.
        /// </summary>
        public int GetAppCheckSum(string path)
        {
            int sum = 0;
            foreach(byte b in File.ReadAllBytes(path))
                sum = unchecked(sum * 31 + b);
            return sum;
        }
    }
}
