/*
 * Contract for running an install check from the given properties and returning its result.
 */
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface IInstallCheckHelper
    {
        InstallCheckResult RunInstallCheck(InstallCheckProperties installCheckProperties);
    }
}
