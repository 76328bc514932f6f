/*
 * Keeps one process-wide map from each interaction type to the view type and window options that
 * show it; registering the same interaction again replaces its earlier entry.
 */
using System;
using System.Collections.Generic;
using taldario.Obsidian.Helper;

namespace taldario.Obsidian
{
    /// <summary>
    /// Which view shows which interaction, for the whole process.
    /// </summary>
    public static class ViewRegistry
    {
        private static readonly Dictionary<Type, Tuple<Type, WindowOptions>> Views = new Dictionary<Type, Tuple<Type, WindowOptions>>();

        public static void RegisterInteraction(Type interaction, Type view, WindowOptions windowOptions)
        {
            // Locking the shared static dictionary keeps registrations from different threads from
            // writing into it at once.
            lock (Views)
                Views[interaction] = Tuple.Create(view, windowOptions);
        }
    }
}
