/*
 * Contract that builds an IStorage for a given INI file name.
 */
using taldario.DataStorage.Storage;

namespace taldario.PDFCreator.Core.SettingsManagementInterface
{
    public interface IDataStorageFactory
    {
        IStorage BuildIniStorage(string fileName);
    }
}
