using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace CYBEVIO
{
    /// <summary>
    /// Identifies this machine by its hardware.
    /// </summary>
    public class Hardware
    {
        /// <summary>
        /// A 16-byte identity, usable as a Triple DES key, hashed from the processor count and
        /// the physical addresses of the network adapters that are up.
        /// </summary>
        public byte[] GetALLHardwareID()
        {
            StringBuilder id = new StringBuilder(Environment.ProcessorCount.ToString());
            foreach(NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                if(adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback && adapter.OperationalStatus == OperationalStatus.Up)
                    id.Append(adapter.GetPhysicalAddress().ToString());
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(Encoding.ASCII.GetBytes(id.ToString()));
            md5.Clear();
            return hash;
        }
    }
}
