/*
 * Round-trips the install parameters through bytes with BinaryFormatter: Serialize writes the
 * Parameters list, and DeSerialize replaces that list with the one read back from the bytes.
 */
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CYBEVIO
{
    /// <summary>
    /// An install record: a list of parameters, serialized to bytes with their types.
    /// </summary>
    public class InstallInfo
    {
        public ArrayList Parameters;

        /// <summary>
        /// Leaves Parameters null until it is assigned or DeSerialize fills it.
        /// </summary>
        public InstallInfo()
        {}

        public InstallInfo(ArrayList parameters)
        {
            this.Parameters = parameters;
        }

        public byte[] Serialize()
        {
            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, Parameters);
            return stream.ToArray();
        }

        public void DeSerialize(byte[] data)
        {
            // The cast throws InvalidCastException if the bytes hold anything other than an
            // ArrayList.
            Parameters = (ArrayList)new BinaryFormatter().Deserialize(new MemoryStream(data));
        }
    }
}
