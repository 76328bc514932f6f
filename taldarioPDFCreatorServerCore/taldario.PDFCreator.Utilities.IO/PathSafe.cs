namespace taldario.PDFCreator.Utilities.IO
{
    public static class PathSafe
    {
        /// <summary>
        /// Joins the parts with backslashes as Windows does, also for registry paths such as
        /// HKEY_LOCAL_MACHINE\SOFTWARE\..., whatever the separator of the system it runs on.
        /// </summary>
        public static string Combine(params string[] paths)
        {
            var result = "";
            foreach (var path in paths)
            {
                if (string.IsNullOrEmpty(path))
                    continue;
                result = result == "" ? path : result.TrimEnd('\\') + "\\" + path.TrimStart('\\');
            }
            return result;
        }
    }
}
