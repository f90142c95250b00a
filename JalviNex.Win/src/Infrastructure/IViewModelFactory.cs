/*
 * Wraps core projects and boards in their view models.
 */
using JalviNex.Win.Project;

namespace JalviNex.Win.Infrastructure
{
    public interface IViewModelFactory
    {
        ProjectViewModel CreateProject(Core.Project project);

        BoardViewModel CreateBoard(Core.Board board);
    }
}
