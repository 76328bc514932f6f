using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Utilities
{
    /// <summary>
    /// Reads arguments such as /InfoDataFile=path; names are compared without regard to case.
    /// </summary>
    public class CommandLineParser
    {
        private readonly Dictionary<string, string> _arguments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public CommandLineParser(string[] args)
        {
            foreach (var arg in args)
            {
                if (!arg.StartsWith("/") && !arg.StartsWith("-"))
                    continue;

                var separator = arg.IndexOf('=');
                var name = separator < 0 ? arg.Substring(1) : arg.Substring(1, separator - 1);
                _arguments[name] = separator < 0 ? null : arg.Substring(separator + 1);
            }
        }

        public bool HasArgumentWithValue(string name)
        {
            return !string.IsNullOrEmpty(GetArgument(name));
        }

        /// <summary>
        /// The value given with the argument, or null when it is missing or has no value.
        /// </summary>
        public string GetArgument(string name)
        {
            return _arguments.TryGetValue(name, out var value) ? value : null;
        }
    }
}
