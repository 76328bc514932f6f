/*
 * Declares reading Data from, and writing it to, a store; IniStorage and RegistryStorage implement
 * it.
 */
namespace taldario.DataStorage.Storage
{
    public interface IStorage
    {
        void ReadData(Data data);

        void WriteData(Data data);
    }
}
