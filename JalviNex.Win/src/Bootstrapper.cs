/*
 * Sets up logging once per process and routes Caliburn.Micro's own log calls through MetroLog. It
 * then lets Caliburn drive startup: Configure gathers application parts from the core assemblies
 * and from each plugin folder, builds a Ninject kernel from the core and UI modules, and replaces
 * the view locator. Every container request Caliburn makes is answered by that kernel. On startup
 * the shell view model is shown as the root view, and disposing the bootstrapper releases the
 * kernel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Caliburn.Micro;
using JalviNex.Core;
using JalviNex.Core.Composition;
using JalviNex.Win.Infrastructure.Composition;
using JalviNex.Win.Internals;
using JalviNex.Win.Shell;
using FLib;
using MetroLog;
using MetroLog.Layouts;
using MetroLog.Targets;
using Ninject;
using System.IO;

namespace JalviNex.Win
{
	public sealed class Bootstrapper : BootstrapperBase, IDisposable
	{
		/// <summary>
		/// Both loggers are static and assigned in the static constructor, so logging is configured
		/// before any instance member or static helper writes to them.
		/// </summary>
		private static readonly ILogger Logger;
		private static readonly CaliburnLogger CaliburnLogger;
		private const string CorePluginsPath = "Plugins";

		static Bootstrapper()
		{
			var log = new LoggingConfiguration();
			var layout = new LoggerLayout();
			log.AddTarget(LogLevel.Trace, LogLevel.Fatal, new StreamingFileTarget(layout));
			LogManagerFactory.DefaultConfiguration = log;

			Logger = LogManagerFactory.DefaultLogManager.GetLogger("App.Bootstrapper");
			Logger.Info("Logger initialized.");
			CaliburnLogger = new CaliburnLogger(LogManagerFactory.DefaultLogManager.GetLogger("App.Caliburn"));
			// Every type asks for a log and gets the same wrapper, so all Caliburn output goes to
			// the single "App.Caliburn" logger.
			Caliburn.Micro.LogManager.GetLog = type => CaliburnLogger;
		}

		/// <summary>
		/// Passing true makes the base class work with the running WPF Application. Initialize runs
		/// Caliburn's setup, which calls Configure, so the kernel exists before any instance
		/// lookups.
		/// </summary>
		public Bootstrapper() : base(true)
		{
			Initialize();
		}

		protected override void OnStartup(object sender, StartupEventArgs e)
		{
			DisplayRootViewFor<ShellViewModel>();
		}

		private IKernel Kernel;

		protected override void Configure()
		{
			var appParts = InitializeAppParts();

			// Both modules receive the same parts object, so core and UI bindings are built from
			// one plugin scan.
			Kernel = new StandardKernel(new CoreModule(appParts), new UIModule(appParts));

			ConfigureTypeLocation();
		}

		protected override object GetInstance(Type service, string key)
		{
			// A null, empty or whitespace key falls back to the unnamed lookup instead of asking
			// for a binding with a blank name.
			if (!string.IsNullOrWhiteSpace(key)) {
				return Kernel.Get(service, key);
			}
			return Kernel.Get(service);
		}

		protected override IEnumerable<object> GetAllInstances(Type service)
		{
			return Kernel.GetAll(service);
		}

		protected override void BuildUp(object instance)
		{
			Kernel.Inject(instance);
		}

		public void Dispose()
		{
			Kernel.Dispose();
		}

		private static void ConfigureTypeLocation()
		{
			// This is the function that determines page names for a view model.
			var baseLocator = ViewLocator.LocateTypeForModelType;
			// For a context ending in "Menu", this looks for a dedicated view. For example, model
			// "A.ShellViewModel" with context "FileMenu" becomes "A.ShellView", then
			// "A.ShellFileMenuView". Type.GetType is given no assembly name, so it searches only
			// the calling assembly and mscorlib.
			ViewLocator.LocateTypeForModelType = (modelType, displayLocation, context) => {
				var strContext = context as string;
				if (strContext != null && strContext.EndsWith("Menu")) {
					// Use view name + context name
					var menuViewName = ViewLocator.TransformName(modelType.FullName, null).FirstOrDefault();
					Type menuViewType = null;
					if (menuViewName != null) {
						if (menuViewName.EndsWith("View")) {
							menuViewName = menuViewName.Substring(0, menuViewName.Length - 4) + strContext + "View";
						} else {
							menuViewName += strContext;
						}
						menuViewType = Type.GetType(menuViewName);
					}
					if (menuViewType == null) {
						// A missing menu view only logs a warning, and control falls through to
						// the normal locator.
						Logger.Warn("Cannot find MenuView for {0}. Type: {1}.", modelType.FullName, strContext);
					} else {
						return menuViewType;
					}
				}

				return baseLocator(modelType, displayLocation, context);
			};
		}

		private static IWinApplicationParts InitializeAppParts()
		{
			// Core assemblies come first. LoadPlugins is lazy, so ToArray is the point where
			// plugin folders are actually scanned and loaded.
			var dynParts = new DynamicWinApplicationParts(GetCoreParts().Concat(LoadPlugins()).ToArray());

			Logger.Info("Loaded runners:");
			dynParts.Runners.ForEach(r => Logger.Info("\t{0} from {1}", r.Name, r.Assembly.GetName().Name));
			Logger.Info("Loaded scripting engines:");
			dynParts.ScriptingEngines.ForEach(se => Logger.Info("\t{0} from {1}", se.Name, se.Assembly.GetName().Name));
			Logger.Info("{0} blocks loaded.", dynParts.Blocks.Length);
			// The per-item listing is skipped unless debug logging is on, so the collections are
			// not walked just to discard the messages.
			if (Logger.IsDebugEnabled) {
				dynParts.Blocks.ForEach(b => Logger.Debug("\t{0} from {1}", b.BlockType.Name, b.BlockType.Assembly.GetName().Name));
			}
			Logger.Info("{0} views loaded.", dynParts.BlockViews.Count);
			if (Logger.IsDebugEnabled) {
				dynParts.BlockViews.ForEach(v => Logger.Debug("\t{0} -> {1}", v.Key.Name, v.Value.Name));
			}


			return dynParts;
		}

		private static IEnumerable<Assembly> GetCoreParts()
		{
			// Contains the core module
			yield return typeof(CoreModule).Assembly;
			// For resources and such
			yield return typeof(Bootstrapper).Assembly;
		}

		private static IEnumerable<Assembly> LoadPlugins()
		{
			var pluginPaths = new List<string>();
			// The only search location is a "Plugins" folder beside this assembly's file.
			pluginPaths.Add(Path.Combine(Path.GetDirectoryName(typeof(Bootstrapper).Assembly.Location), CorePluginsPath));

			foreach (string pDir in pluginPaths) {
				Logger.Info("Listing plugins in directory '{0}'.", pDir);
				string[] directories = null;
				try {
					// A missing or unreadable folder throws here, and the whole directory is
					// skipped.
					directories = Directory.GetDirectories(pDir);
				} catch (Exception e) {
					// If that fails, ignore it, plugins are not mandatory.
					Logger.Warn("Cannot list plugins, skipping.", e);
					continue;
				}
				foreach (var dir in directories) {
					// Each subfolder must hold a DLL with the folder's own name, for example
					// Plugins\Foo\Foo.dll.
					var mainPart = Path.GetFileName(dir) + ".dll";
					var file = Path.Combine(dir, mainPart);
					// Since we're loading the file, we don't have its name, but just the same, we'll show it for now
					var sPluginPath = file.Remove(0, pDir.Length + 1);
					Assembly assembly = null;
					try {
						assembly = Assembly.LoadFrom(file);
						// Enumerating exported types forces dependent types to resolve now. A
						// plugin with broken references then fails inside this try and is skipped,
						// rather than failing later during composition.
						assembly.GetExportedTypes();
					} catch (Exception e) {
						Logger.Warn("Cannot load plugin '{0}' from '{1}', skipping.".FormatWith(mainPart, sPluginPath), e);
						continue;
					}

					var aName = assembly.GetName();
					Logger.Info("Plugin {0} {1} from {2} loaded.", aName.Name, aName.Version, sPluginPath);
					// Yielding inside the loop means each assembly is handed out as soon as it
					// loads, and one failed plugin does not stop the others.
					yield return assembly;
				}
			}
		}
	}
}
