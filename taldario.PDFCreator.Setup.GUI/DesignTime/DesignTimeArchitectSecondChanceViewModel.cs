/*
 * Gives ArchitectSecondChanceViewModel a parameterless constructor by passing
 * DesignTimeTranslationUpdater and DesignTimePdfArchitectTool instances to its base constructor.
 */
namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeArchitectSecondChanceViewModel : ViewModels.ArchitectSecondChanceViewModel
    {
        public DesignTimeArchitectSecondChanceViewModel() : base(new DesignTimeTranslationUpdater(), new DesignTimePdfArchitectTool())
        {
        }
    }
}
