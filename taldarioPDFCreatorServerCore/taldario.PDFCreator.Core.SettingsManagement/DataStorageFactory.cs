/*
 * Builds storages for settings files: each call returns a new IniStorage for the given file name.
 */
using taldario.DataStorage.Storage;
using taldario.PDFCreator.Core.SettingsManagementInterface;

namespace taldario.PDFCreator.Core.SettingsManagement
{
    public class DataStorageFactory : IDataStorageFactory
    {
        public IStorage BuildIniStorage(string fileName)
        {
            return new IniStorage(fileName);
        }
    }
}
