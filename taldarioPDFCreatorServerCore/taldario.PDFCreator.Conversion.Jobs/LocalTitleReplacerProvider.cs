using taldario.PDFCreator.Conversion.Settings;

namespace taldario.PDFCreator.Conversion.Jobs
{
    public class LocalTitleReplacerProvider
    {
        private readonly TitleReplacement[] _titleReplacements;

        public LocalTitleReplacerProvider(TitleReplacement[] titleReplacements)
        {
            _titleReplacements = titleReplacements;
        }

        /// <summary>
        /// Applies the replacements in their order; one with an empty search text is skipped.
        /// </summary>
        public string ReplaceTitle(string title)
        {
            foreach (var titleReplacement in _titleReplacements)
            {
                if (!string.IsNullOrEmpty(titleReplacement.Search))
                    title = title.Replace(titleReplacement.Search, titleReplacement.Replace);
            }
            return title;
        }
    }
}
