/*
 * Opens a settings dialog for a block only when a config is registered for its exact runtime type.
 * The config is resolved from the container by a name built from the type, filled from the block
 * and shown. The result is written back to the block only if the dialog returns Yes.
 */
using System.Threading.Tasks;
using JalviNex.Core;
using JalviNex.Win.Infrastructure.Composition;
using Ninject;
using Ninject.Syntax;

namespace JalviNex.Win.Infrastructure.Factories
{
  internal sealed class BlockConfigManager : IBlockConfigManager
  {
    private readonly IWinApplicationParts AppParts;
    private readonly IResolutionRoot ResolutionRoot;
    private readonly IDialogManager DialogManager;

    public BlockConfigManager(IWinApplicationParts appParts, IResolutionRoot resolutionRoot, IDialogManager dialogManager = null)
    {
      AppParts        = appParts;
      ResolutionRoot  = resolutionRoot;
      DialogManager   = dialogManager;
    }

    public bool IsConfigAvailable(IBlock block)
      { return AppParts.BlockConfigs.ContainsKey(block.GetType()); }

    public async Task Configure(IBlock block)
    {
      if (!IsConfigAvailable(block))
      {
        return;
      }

      var config = ResolutionRoot.Get<IBlockConfig>(Identifiers.GetBlockConfigIdFor(block.GetType()));
      config.Prepare(block);

      if ((await DialogManager.Show(config)) == DialogResult.Yes)
      {
        // The using scope makes sure the history's EditProperties object is disposed even if Save
        // throws.
        using (block.Location.Board.History.EditProperties(block))
        {
          config.Save(block);
        }
      }
    }
  }
}
