/*
 * Fills a SimpleInjector container for the performance test, mapping services from the server,
 * conversion, presentation and system-wrapper libraries to implementations, mostly as singletons.
 * ConfigureContainer also records interaction views in a process-wide registry. It registers the
 * ordered collection of conversion actions and typed views over parts of the current
 * ServerSettings. In several places one registration object is added under several service types,
 * so those types resolve to one shared instance. Every registration has to happen before the
 * container first resolves a service, because SimpleInjector locks the container after first use.
 */
using taldario.DataStorage;
using taldario.CustomScriptAction;
using taldario.PDFCreator.Conversion.Actions.Actions;
using taldario.PDFCreator.Conversion.Actions.Actions.Mail;
using taldario.PDFCreator.Conversion.Actions.Actions.Dropbox;
using taldario.PDFCreator.Conversion.Actions.Actions.Ftp;
using taldario.PDFCreator.Conversion.ActionsInterface;
using taldario.PDFCreator.Conversion.Dropbox;
using taldario.PDFCreator.Conversion.Ghostscript;
using taldario.PDFCreator.Conversion.Jobs;
using taldario.PDFCreator.Conversion.Processing.PdfProcessingInterface;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.Enums;
using taldario.PDFCreator.Conversion.Actions;
using taldario.PDFCreator.Core.Printing.Printer;
using taldario.PDFCreator.Core.Printing.Port;
using taldario.PDFCreator.Core.Services.Translation;
using taldario.PDFCreator.Core.SettingsManagement;
using taldario.PDFCreator.Core.SettingsManagement.DefaultSettings;
using taldario.PDFCreator.Core.SettingsManagement.Helper;
using taldario.PDFCreator.Core.SettingsManagementInterface;
using taldario.PDFCreator.UI.Presentation;
using taldario.PDFCreator.UI.Presentation.Assistants;
using taldario.PDFCreator.UI.Presentation.Help;
using taldario.PDFCreator.UI.Presentation.Helper;
using taldario.PDFCreator.UI.Presentation.Helper.Tokens;
using taldario.PDFCreator.UI.Presentation.Helper.Translation;
using taldario.PDFCreator.UI.Presentation.Wrapper;
using taldario.PDFCreator.Utilities;
using taldario.PDFCreator.Utilities.Process;
using taldario.PDFCreator.Utilities.Threading;
using taldario.PDFCreator.Utilities.UserGuide;
using taldario.PDFCreator.UI.Presentation.UserControls.Dialogs;
using taldario.PDFCreator.UI.Presentation.UserControls.Misc;
using taldario.Obsidian;
using taldario.Obsidian.Interaction;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.UI.Interactions;
using taldario.PDFCreatorServer.PerformanceTest.Test;
using taldario.PDFCreatorServer.Service.ServiceCore.Assistant;
using taldario.PDFCreatorServer.Service.ServiceCore.EventHandling;
using taldario.PDFCreatorServer.Service.ServiceCore.Helper;
using taldario.PDFCreatorServer.Service.ServiceCore.SettingsHandling;
using taldario.PDFCreatorServer.Service.ServiceCore.Wrapper;
using taldario.PDFCreatorServer.Service.Settings;
using taldario.PDFCreatorServer.UI.Presentation;
using taldario.PDFCreatorServer.UI.Presentation.Settings;
using SimpleInjector;
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;
using SystemWrapper.IO;
using SystemWrapper.Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Media;
using Translatable;

namespace taldario.PDFCreatorServer.PerformanceTest
{
    public class PerformanceTestBootstrapper
    {
        /// <summary>
        /// Order within this method doesn't matter for resolution, because delegates and
        /// constructor dependencies are resolved only when a service is first requested.
        /// </summary>
        public void ConfigureContainer(Container container)
        {
            container.RegisterSingleton<IInteractionInvoker, InteractionInvoker>();
            container.RegisterSingleton<IInteractionRequest, InteractionRequest>();

            // This writes to the static ViewRegistry, not to the container, so its effect is
            // process-wide.
            RegisterInteractions();

            RegisterPrinterHelper(container);
            RegisterLanguageProvider(container);

            // The delegate returns a shared static provider; as a singleton it is called once and
            // the result is cached.
            container.RegisterSingleton<IInstallationPathProvider>(() => InstallationPathProviders.PDFCreatorServerProvider);

            // Registered by its concrete type, so consumers depend on the class itself.
            container.RegisterSingleton<PerformanceTestSettingsManager>();
            container.RegisterSingleton<IDefaultSettingsBuilder, ServerDefaultSettingsBuilder>();

            container.RegisterSingleton<IServerSettingsManager, ServerSettingsManager>();
            container.RegisterSingleton<IServerSettingsProvider, ServerSettingsProvider>();

            container.RegisterSingleton<ITokenHelper, TokenHelper>();
            container.RegisterSingleton<IPathUtil, PathUtil>();
            container.RegisterSingleton<IProcessStarter, ProcessStarter>();
            // Register without a lifestyle is transient, so each resolve creates a new
            // ScriptAction. This is separate from the ScriptAction entry in the action collection.
            container.Register<IScriptActionHelper, ScriptAction>();

            container.RegisterSingleton<IServerSettingsLoader, ServerSettingsLoader>();
            container.RegisterSingleton<IServerFolderProvider, ServerFolderProvider>();
            container.RegisterSingleton<IThreadNumberCalculator, ThreadNumberCalculator>();
            container.RegisterSingleton<IPrinterPortReader, PrinterPortReader>();

            container.RegisterSingleton<IDataStorageFactory, DataStorageFactory>();
            container.RegisterSingleton<IUacAssistant, UacAssistant>();
            container.RegisterSingleton<IShellExecuteHelper, ShellExecuteHelper>();
            container.RegisterSingleton<IPDFCreatorNameProvider, PDFCreatorNameProvider>();
            container.RegisterSingleton<ISystemPrinterProvider, SystemPrinterProvider>();
            container.RegisterSingleton<IAssemblyHelper, AssemblyHelper>();
            container.RegisterSingleton<IPerformanceTestFactory, PerformanceTestFactory>();
            container.Register<HelpCommandHandler>();
            container.RegisterSingleton<IThreadManager, ThreadManager>();

            container.RegisterSingleton<IServiceClientEvents, ServiceClientEvents>();

            container.RegisterSingleton<IUserGuideLauncher, ServerUserGuideLauncher>();
            container.RegisterSingleton<IUserGuideHelper, UserGuideHelper>();
            container.RegisterSingleton<ITranslationUpdater, TranslationUpdater>();
            // Built by delegate so its constructor receives null, which automatic constructor
            // injection would not supply.
            container.RegisterSingleton<ITranslationFactory>(() => new TranslationFactory(null));

            // GetType() returns the runtime type, so a subclass defined in another assembly
            // resolves that assembly instead.
            container.RegisterSingleton<Assembly>(() => GetType().Assembly);
            container.Register<IClipboardService, ClipboardService>();

            container.RegisterSingleton<IFontHelper, FontHelper>();
            // Fixed mid-gray highlight with all three channels at 120.
            container.RegisterSingleton<HighlightColorRegistration>(() => new HighlightColorRegistration(Color.FromRgb(120, 120, 120)));

            container.RegisterSingleton<IFile, FileWrap>();
            container.RegisterSingleton<IPath, PathWrap>();
            container.RegisterSingleton<IDirectory, DirectoryWrap>();
            container.RegisterSingleton<IRegistry, RegistryWrap>();

            container.RegisterSingleton<ISoundPlayer, SoundPlayer>();

            // Transient, so each resolve gets a new helper built with this fixed folder name.
            container.Register<IProgramDataDirectoryHelper>(() => new ProgramDataDirectoryHelper("PDFCreator Server"));
            container.Register<ICustomScriptLoader, CsScriptLoader>();
            container.Register<ICustomScriptHandler, CustomScriptHandler>();
            container.Register<IFontPathHelper, FontPathHelper>();

            container.Register<IHashUtil, HashUtil>();
            container.Register<ISignaturePasswordCheck, SignaturePasswordCheckCached>();
            container.Register<IGhostscriptDiscovery, GhostscriptDiscovery>();
            container.Register<IPrinterWrapper, PrinterWrapper>();
            container.Register<IOsHelper, OsHelper>();
            container.Register<ICommandLineUtil, CommandLineUtil>();

            // The settings provider is resolved once, when this singleton is first built. The
            // lambda reads settings.Settings.ApplicationSettings each time it runs, so it reflects
            // a replaced Settings object instead of a captured one.
            container.RegisterSingleton<IAppSettingsProvider>(() =>
            {
                var settings = container.GetInstance<IServerSettingsProvider>();
                return new ApplicationSettingsProvider(() => settings.Settings.ApplicationSettings);
            });

            container.Register<IJobPrinter, GhostScriptPrinter>();

            container.Register<IMailSignatureHelper, ServerMailSignatureHelper>();

            container.Register<IMailHelper, MailHelper>();

            container.RegisterSingleton<DropboxAppData>(() =>
            {
                // Decrypted once, on first resolve, because DropboxAppData is a singleton.
                var appKey = Data.Decrypt(DropboxAppKey.Encrypted_DropboxAppKey);
                return new DropboxAppData(appKey);
            });
            container.Register<IDropboxTokenCache, DropboxTokenCache>();
            container.Register<IDropboxService, DropboxService>();

            container.Register<IFtpConnectionTester, FtpConnectionTester>();
            container.Register<IFtpConnectionFactory, FtpConnectionFactory>();

            container.RegisterSingleton<IDispatcher, DispatcherWrapper>();

            // RegisterActions is virtual, so a subclass can register a different action set.
            RegisterActions(container);
            RegisterCurrentSettingsProvider(container);
            RegisterAllTypedSettingsProvider(container);
        }

        /// <summary>
        /// One singleton registration is added under three service types, so all three resolve to
        /// the same instance. Three separate RegisterSingleton calls would create three instances.
        /// </summary>
        private void RegisterCurrentSettingsProvider(Container container)
        {
            var registration = Lifestyle.Singleton.CreateRegistration<ServerCurrentSettingsProvider>(container);

            container.AddRegistration(typeof(ServerCurrentSettingsProvider), registration);

            container.AddRegistration(typeof(ICurrentSettingsProvider), registration);
            container.AddRegistration(typeof(ISelectedProfileProvider), registration);
        }

        protected virtual void RegisterActions(Container container)
        {
            // SimpleInjector keeps this registration order when IEnumerable<IAction> is
            // enumerated.
            container.Collection.Register<IAction>(typeof(UserTokensAction), typeof(PreConversionScriptAction),
                typeof(CoverAction), typeof(AttachmentAction), typeof(BackgroundAction), typeof(WatermarkAction), typeof(StampAction),
                typeof(PageNumbersAction), typeof(EncryptionAction), typeof(SigningAction), typeof(PostConversionScriptAction), typeof(ScriptAction),
                typeof(PrintingAction), typeof(SmtpMailAction),
                typeof(DropboxAction), typeof(FtpAction), typeof(HttpAction));
            container.RegisterSingleton<IActionOrderHelper, ActionOrderHelper>();
        }

        /// <summary>
        /// Each call registers ICurrentSettings&lt;T&gt; for one part of ServerSettings. For
        /// example, resolving ICurrentSettings&lt;JobHistory&gt; gives a view of
        /// ApplicationSettings.JobHistory through the shared ServerCurrentSettingsProvider.
        /// </summary>
        private void RegisterAllTypedSettingsProvider(Container container)
        {
            RegisterTypedSettingsProvider<Accounts>(settings => settings.ApplicationSettings.Accounts, container);
            RegisterTypedSettingsProvider<ObservableCollection<PrinterMapping>>(settings => settings.ApplicationSettings.PrinterMappings, container);
            RegisterTypedSettingsProvider<ObservableCollection<TitleReplacement>>(settings => settings.ApplicationSettings.TitleReplacement, container);
            RegisterTypedSettingsProvider<ObservableCollection<ConversionProfile>>(settings => settings.Queues, container);
            RegisterTypedSettingsProvider<ServerAppSettings>(settings => settings.ServerAppSettings, container);
            RegisterTypedSettingsProvider<ApplicationSettings>(settings => settings.ApplicationSettings, container);
            RegisterTypedSettingsProvider<UpdateInterval>(settings => settings.ApplicationSettings.UpdateInterval, container);
            RegisterTypedSettingsProvider<JobHistory>(settings => settings.ApplicationSettings.JobHistory, container);
            RegisterTypedSettingsProvider<UsageStatistics>(settings => settings.ApplicationSettings.UsageStatistics, container);
        }

        /// <summary>
        /// The cast makes the inferred service type ICurrentSettings&lt;TTarget&gt; instead of the
        /// concrete class. Each TTarget may be registered only once, because SimpleInjector rejects
        /// a second registration of the same service type by default.
        /// </summary>
        private void RegisterTypedSettingsProvider<TTarget>(Expression<Func<ServerSettings, TTarget>> expression, Container container)
        {
            container.RegisterSingleton(() =>
                (ICurrentSettings<TTarget>)new ServerCurrentSettings<TTarget>(expression, container.GetInstance<ServerCurrentSettingsProvider>()));
        }

        private void RegisterInteractions()
        {
            ViewRegistry.RegisterInteraction(typeof(MessageInteraction), typeof(MessageView), null);
            ViewRegistry.RegisterInteraction(typeof(InputInteraction), typeof(InputInteractionView), null);
        }

        /// <summary>
        /// Same shared-instance pattern, so IPrinterHelper, IPrinterProvider and PrinterHelper all
        /// resolve to one PrinterHelper.
        /// </summary>
        private void RegisterPrinterHelper(Container container)
        {
            var registration = Lifestyle.Singleton.CreateRegistration<PrinterHelper>(container);

            container.AddRegistration(typeof(IPrinterHelper), registration);
            container.AddRegistration(typeof(IPrinterProvider), registration);
            container.AddRegistration(typeof(PrinterHelper), registration);
        }

        /// <summary>
        /// Same pattern, so both language interfaces and the concrete class resolve to one
        /// instance.
        /// </summary>
        private void RegisterLanguageProvider(Container container)
        {
            var registration = Lifestyle.Singleton.CreateRegistration<PerformanceTestLanguageProvider>(container);

            container.AddRegistration(typeof(IApplicationLanguageProvider), registration);
            container.AddRegistration(typeof(ILanguageProvider), registration);
            container.AddRegistration(typeof(PerformanceTestLanguageProvider), registration);
        }
    }
}
