/*
 * Registers the WPF-side services in Ninject from the discovered application parts. Block views
 * and block configurations get named bindings keyed by their block type, and dialogs are bound to
 * themselves. Window, dialog, menu and config managers are shared as singletons. Each
 * ProjectViewModel opens a named scope, so its selection and copy-paste managers are shared within
 * one project but kept separate between projects.
 */
using System.Security.Policy;
using Caliburn.Micro;
using JalviNex.Win.Infrastructure;
using JalviNex.Win.Infrastructure.Composition;
using JalviNex.Win.Infrastructure.Factories;
using JalviNex.Win.Shell;
using JalviNex.Win.Project;
using Ninject.Modules;
using Ninject.Extensions.NamedScope;

namespace JalviNex.Win
{
	public sealed class UIModule : NinjectModule
	{
		private const string ProjectVMScope = "ProjectVMScope";

		private readonly IWinApplicationParts AppParts;

		public UIModule(IWinApplicationParts parts)
		{
			AppParts = parts;
		}

		public override void Load()
		{
			// The parts object is exposed as a constant, so consumers get exactly the instance the
			// bootstrapper built.
			Bind<IWinApplicationParts>().ToConstant(AppParts).InSingletonScope();

			Bind<IBlockViewFactory>().To<BlockViewFactory>().InSingletonScope();
			foreach (var blockView in AppParts.BlockViews) {
				// With no scope given, Ninject creates a new view on each request. The name
				// derived from the block type is how a lookup picks the view for one kind of
				// block.
				Bind<IBlockView>()
					.To(blockView.Value)
					.Named(Identifiers.GetBlockViewIdFor(blockView.Key));
			}
			foreach (var dialog in AppParts.Dialogs) {
				Bind(dialog).ToSelf();
			}
			foreach (var blockConfig in AppParts.BlockConfigs) {
				Bind<IBlockConfig>()
					.To(blockConfig.Value)
					.Named(Identifiers.GetBlockConfigIdFor(blockConfig.Key));
			}

			Bind<IWindowManager>().To<WindowManager>().InSingletonScope();
			// This factory has no scope, so each request receives a new factory.
			Bind<IViewModelFactory>().To<ViewModelFactory>();
			Bind<IDialogManager>().To<DialogManager>().InSingletonScope();
			Bind<IMenuManager>().To<MenuManager>().InSingletonScope();

			Bind<ShellViewModel>().ToSelf();
			Bind<ProjectViewModel>().ToSelf().DefinesNamedScope(ProjectVMScope);
			Bind<BoardViewModel>().ToSelf();

			// Resolved within a ProjectViewModel's object graph, these managers are created once
			// per project view model.
			Bind<SelectionManager>().ToSelf().InNamedScope(ProjectVMScope);
			Bind<BlocksCopyPasteManager>().ToSelf().InNamedScope(ProjectVMScope);

			Bind<IBlockConfigManager>().To<BlockConfigManager>().InSingletonScope();
		}
	}
}
