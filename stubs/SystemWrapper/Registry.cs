// Stand-in for the SystemWrapper package's registry wrapper (SystemInterface.Microsoft.Win32,
// SystemWrapper.Microsoft.Win32), which no registry serves here. Each member hands on to the
// Microsoft.Win32.Registry member of the same name; only the members that the project calls are here.
namespace SystemInterface.Microsoft.Win32
{
    public interface IRegistry
    {
        object GetValue(string keyName, string valueName, object defaultValue);
    }
}

namespace SystemWrapper.Microsoft.Win32
{
    using SystemInterface.Microsoft.Win32;

    public class RegistryWrap : IRegistry
    {
        public object GetValue(string keyName, string valueName, object defaultValue) => global::Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);
    }
}
