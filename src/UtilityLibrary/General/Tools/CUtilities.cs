using System;

namespace CYBEVIO.UtilityLibrary.General.Tools
{
    /// <summary>
    /// General helpers.
    /// </summary>
    public class CUtilities
    {
        public static bool IsWinXP()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor == 1;
        }

        /// <summary>
        /// Converts a string of hex digit pairs, such as "0A1B", to its bytes.
        /// </summary>
        public static byte[] ConvertHexStringToArr(string hex)
        {
            byte[] arr = new byte[hex.Length / 2];
            for(int i = 0; i < arr.Length; i++)
                arr[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return arr;
        }
    }
}
