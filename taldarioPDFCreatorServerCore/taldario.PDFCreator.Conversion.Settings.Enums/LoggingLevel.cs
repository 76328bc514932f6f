namespace taldario.PDFCreator.Conversion.Settings.Enums
{
    /// <summary>
    /// Stored by name, so the names are what a reader of the stored settings parses.
    /// </summary>
    public enum LoggingLevel
    {
        Error,
        Warn,
        Info,
        Debug,
        Trace
    }
}
