/*
 * Bundles eleven UI services into one object that can be passed around as a whole: project and
 * block factories, selection, copy-paste, dialogs, menus and the Caliburn.Micro event aggregator.
 * The constructor first applies a NotNull rule to every argument and only then assigns the
 * readonly fields, so each field is set once and cannot be reassigned afterwards.
 */
using Caliburn.Micro;
using JalviNex.Core;
using FLib;


namespace JalviNex.Win.Infrastructure
{
    public sealed class UIData
    {
        #region Data properties

        /// <summary>
        /// These are public readonly fields rather than properties, and each one is written only in
        /// the constructor.
        /// </summary>
        public readonly IProjectFactory ProjectFactory;

        public readonly IBlockFactory BlockFactory;

        public readonly ProjectLoader ProjectLoader;

        public readonly IBlockConfigManager ConfigManager;

        public readonly IBlockViewFactory BlockViewFactory;

        public readonly ISelectionManager SelectionManager;

        public readonly IBlocksCopyPasteManager CopyPasteManager;

        public readonly IViewModelFactory VMFactory;

        public readonly IDialogManager DialogManager;

        public readonly IMenuManager MenuManager;

        public readonly IEventAggregator EventAggregator;

        #endregion Data properties


        public UIData(
            IProjectFactory projectFactory,
            IBlockFactory blockFactory,
            ProjectLoader projectLoader,
            IBlockConfigManager bcMgr,
            IBlockViewFactory bvFactory,
            ISelectionManager selectionMgr,
            IBlocksCopyPasteManager bcpMgr,
            IViewModelFactory vmFactory,
            IDialogManager dlgMgr,
            IMenuManager menuMgr,
            IEventAggregator eventAggregator
        )
        {
            // Each argument gets its own Validate.All call, with a lambda naming the parameter and
            // a single NotNull rule.
            Validate.All(() => projectFactory,
                v => v.NotNull()
            );
            Validate.All(() => blockFactory,
                v => v.NotNull()
            );
            Validate.All(() => projectLoader,
                v => v.NotNull()
            );
            Validate.All(() => bcMgr,
                v => v.NotNull()
            );
            Validate.All(() => bvFactory,
                v => v.NotNull()
            );
            Validate.All(() => selectionMgr,
                v => v.NotNull()
            );
            Validate.All(() => bcpMgr,
                v => v.NotNull()
            );
            Validate.All(() => vmFactory,
                v => v.NotNull()
            );
            Validate.All(() => dlgMgr,
                v => v.NotNull()
            );
            Validate.All(() => menuMgr,
                v => v.NotNull()
            );
            Validate.All(() => eventAggregator,
                v => v.NotNull()
            );

            // Every check runs before any field is written. Some parameter names differ from their
            // fields: bcMgr sets ConfigManager, bvFactory sets BlockViewFactory, and bcpMgr sets
            // CopyPasteManager.
            ProjectFactory = projectFactory;
            BlockFactory = blockFactory;
            ProjectLoader = projectLoader;
            ConfigManager = bcMgr;
            BlockViewFactory = bvFactory;
            SelectionManager = selectionMgr;
            CopyPasteManager = bcpMgr;
            VMFactory = vmFactory;
            DialogManager = dlgMgr;
            MenuManager = menuMgr;
            EventAggregator = eventAggregator;
        }
    }
}
