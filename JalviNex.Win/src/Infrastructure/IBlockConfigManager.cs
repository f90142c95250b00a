using System.Threading.Tasks;
using JalviNex.Core;

namespace JalviNex.Win.Infrastructure
{
    public interface IBlockConfigManager
    {
        /// <summary>
        /// Shows the block's config dialog, if its type has one, and saves what it gives.
        /// </summary>
        Task Configure(IBlock block);
    }
}
