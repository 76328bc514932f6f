namespace taldario.PDFCreator.Conversion.Settings
{
    /// <summary>
    /// The accounts that actions log in with; this build has none to store.
    /// </summary>
    public class Accounts
    {
        public Accounts Copy()
        {
            return new Accounts();
        }
    }
}
