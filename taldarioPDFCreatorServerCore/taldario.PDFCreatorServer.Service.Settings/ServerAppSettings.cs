/*
 * Holds the service's own port and thread count and moves them to and from a Data store under a
 * given key prefix.
 */
using System.Globalization;
using taldario.DataStorage;
using taldario.PDFCreator.Conversion.Settings;

namespace taldario.PDFCreatorServer.Service.Settings
{
    public class ServerAppSettings
    {
        /// <summary>
        /// The port of the live monitoring endpoint on localhost.
        /// </summary>
        public int ServiceIOPort { get; set; } = 49600;

        public int NumberOfThreads { get; set; } = 1;

        public void ReadValues(Data data, string path)
        {
            // The values passed here match the properties' initial values, 49600 and 1.
            ServiceIOPort = StoredValues.ReadInt(data, path + "ServiceIOPort", 49600);
            NumberOfThreads = StoredValues.ReadInt(data, path + "NumberOfThreads", 1);
        }

        public void StoreValues(Data data, string path)
        {
            // Invariant culture keeps the stored digits plain whatever the system's locale.
            data.SetValue(path + "ServiceIOPort", ServiceIOPort.ToString(CultureInfo.InvariantCulture));
            data.SetValue(path + "NumberOfThreads", NumberOfThreads.ToString(CultureInfo.InvariantCulture));
        }

        public ServerAppSettings Copy()
        {
            return new ServerAppSettings { ServiceIOPort = ServiceIOPort, NumberOfThreads = NumberOfThreads };
        }
    }
}
