/*
 * Contract for types that load from and save to an IStorage, each call returning a bool.
 */
using taldario.DataStorage.Storage;

namespace taldario.DataStorage
{
    public interface ISettings
    {
        bool LoadData(IStorage storage);

        bool SaveData(IStorage storage);
    }
}
