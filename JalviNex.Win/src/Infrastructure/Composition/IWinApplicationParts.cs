using System;
using System.Collections.Generic;
using JalviNex.Core.Composition;

namespace JalviNex.Win.Infrastructure.Composition
{
    /// <summary>
    /// The application parts with the shell's own: block views, block configs and dialogs.
    /// </summary>
    public interface IWinApplicationParts : IApplicationParts
    {
        /// <summary>
        /// Block type to the type of its view.
        /// </summary>
        IReadOnlyDictionary<Type, Type> BlockViews { get; }

        /// <summary>
        /// Block type to the type of its config dialog.
        /// </summary>
        IReadOnlyDictionary<Type, Type> BlockConfigs { get; }

        /// <summary>
        /// The concrete dialog types.
        /// </summary>
        Type[] Dialogs { get; }
    }
}
