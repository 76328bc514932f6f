using System;
using System.Linq.Expressions;
using taldario.PDFCreator.UI.Presentation;
using taldario.PDFCreatorServer.Service.Settings;

namespace taldario.PDFCreatorServer.UI.Presentation.Settings
{
    /// <summary>
    /// One part of the current server settings; each read evaluates the expression on the settings
    /// current at that moment.
    /// </summary>
    public class ServerCurrentSettings<T> : ICurrentSettings<T>
    {
        private readonly Func<ServerSettings, T> _selector;
        private readonly ServerCurrentSettingsProvider _provider;

        public ServerCurrentSettings(Expression<Func<ServerSettings, T>> expression, ServerCurrentSettingsProvider provider)
        {
            _selector = expression.Compile();
            _provider = provider;
        }

        public T Settings => _selector(_provider.Settings);
    }
}
