/*
 * Bundles the application settings, the server's own settings and the list of queues. It moves
 * them all to and from a Data store under one key prefix, handing each part its own sub-prefix,
 * for example Queues\ when the prefix is empty.
 */
using System.Collections.ObjectModel;
using System.Linq;
using taldario.DataStorage;
using taldario.PDFCreator.Conversion.Settings;

namespace taldario.PDFCreatorServer.Service.Settings
{
    /// <summary>
    /// All settings of the server's service, stored under "ApplicationSettings\",
    /// "ServerAppSettings\" and "Queues\".
    /// </summary>
    public class ServerSettings
    {
        public ApplicationSettings ApplicationSettings { get; set; } = new ApplicationSettings();
        public ServerAppSettings ServerAppSettings { get; set; } = new ServerAppSettings();
        public ObservableCollection<ConversionProfile> Queues { get; set; } = new ObservableCollection<ConversionProfile>();

        public void ReadValues(Data data, string path = "")
        {
            ApplicationSettings.ReadValues(data, path + "ApplicationSettings\\");
            ServerAppSettings.ReadValues(data, path + "ServerAppSettings\\");
            // Queues is given a new collection here, so a handler attached to the old
            // ObservableCollection sees none of the queues just read.
            Queues = StoredValues.ReadList(data, path + "Queues\\", itemPath =>
            {
                var queue = new ConversionProfile();
                queue.ReadValues(data, itemPath);
                return queue;
            });
        }

        public void StoreValues(Data data, string path)
        {
            ApplicationSettings.StoreValues(data, path + "ApplicationSettings\\");
            ServerAppSettings.StoreValues(data, path + "ServerAppSettings\\");
            StoredValues.StoreList(Queues, data, path + "Queues\\", (queue, itemPath) => queue.StoreValues(data, itemPath));
        }

        /// <summary>
        /// A deep copy: changes to the copy do not reach these settings.
        /// </summary>
        public ServerSettings Copy()
        {
            // Each part is copied through its own Copy, and the queue list is rebuilt from a copy
            // of every profile.
            return new ServerSettings
            {
                ApplicationSettings = ApplicationSettings.Copy(),
                ServerAppSettings = ServerAppSettings.Copy(),
                Queues = new ObservableCollection<ConversionProfile>(Queues.Select(q => q.Copy()))
            };
        }
    }
}
