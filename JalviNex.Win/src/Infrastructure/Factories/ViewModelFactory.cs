/*
 * Builds project and board view models through the container and passes the given model as a named
 * constructor argument. The strings "project" and "board" must match the view model constructors'
 * parameter names.
 */
using JalviNex.Core;
using JalviNex.Win.Project;
using Ninject;
using Ninject.Parameters;
using Ninject.Syntax;

namespace JalviNex.Win.Infrastructure.Factories
{
  internal sealed class ViewModelFactory : IViewModelFactory
  {
    private readonly IResolutionRoot ResolutionRoot;

    public ProjectViewModel CreateProject(Core.Project project)
    {
      return ResolutionRoot.Get<ProjectViewModel>(
        new ConstructorArgument("project", project));
    }

    public BoardViewModel CreateBoard(Core.Board board)
    {
      return ResolutionRoot.Get<BoardViewModel>(
        new ConstructorArgument("board", board));
    }

    public ViewModelFactory(IResolutionRoot resolutionRoot)
    {
      this.ResolutionRoot = resolutionRoot;
    }
  }
}
