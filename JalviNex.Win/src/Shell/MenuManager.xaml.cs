/*
 * Places menu views for view models into numbered slots of three containers (left, central and
 * right). AddMenu gets a view from GetMenu and sets it as the content of the chosen slot.
 * RemoveMenu only clears that slot's content and leaves the cache alone. GetMenu uses
 * Caliburn.Micro to locate and bind a view under the context customType + "Menu". It holds each
 * view weakly per (customType, view model) pair, so a later AddMenu call reuses the same view for
 * as long as it is still alive.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Diagnostics;
using System.Windows.Controls;
using Caliburn.Micro;
using JalviNex.Win.Infrastructure;
using MetroLog;

namespace JalviNex.Win.Shell
{
    public partial class MenuManager : IMenuManager
    {
        private static readonly ILogger Logger = LogManagerFactory.DefaultLogManager.GetLogger("Win.MenuManager");


        private const string MenuContext = "Menu";

        /// <summary>
        /// The tuple key matches on both the custom type and the view model, using their Equals.
        /// Because the reference is weak, a view that no slot still holds can be garbage-collected.
        /// Its entry then stays in the dictionary and is filled again on the next lookup.
        /// </summary>
        private readonly Dictionary<Tuple<string, object>, WeakReference<UIElement>> Cache =
            new Dictionary<Tuple<string, object>, WeakReference<UIElement>>();

        public MenuManager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The slot value indexes the container's Children directly, so a slot outside that
        /// collection throws instead of being ignored.
        /// </summary>
        public int Slots => 2;

        public void AddMenu(object viewModel, MenuPlacement placement, int slot, string customType = "")
        {
            var menu = GetMenu(viewModel, customType);
        
            Logger.Info("Placing menu {0} for {1} at {2}{3}.", menu.GetType().FullName, viewModel.GetType().FullName,
                placement, slot);

            // If the placement matches no case, nothing is placed, but the menu has already been
            // created and cached.
            switch (placement)
            {
                case MenuPlacement.Left:
                    ((ContentControl)LeftMenuContainer.Children[slot]).Content = menu;
                    break;
                case MenuPlacement.Central:
                    ((ContentControl)CentralMenuContainer.Children[slot]).Content = menu;
                    break;
                case MenuPlacement.Right:
                    ((ContentControl)RightMenuContainer.Children[slot]).Content = menu;
                    break;
            }
        }

        public void RemoveMenu(MenuPlacement placement, int slot)
        {
            Logger.Info("Removing menu from {0}{1}.", placement, slot);

            switch (placement)
            {
                case MenuPlacement.Left:
                    ((ContentControl)LeftMenuContainer.Children[slot]).Content = null;
                    break;
                case MenuPlacement.Central:
                    ((ContentControl)CentralMenuContainer.Children[slot]).Content = null;
                    break;
                case MenuPlacement.Right:
                    ((ContentControl)RightMenuContainer.Children[slot]).Content = null;
                    break;
            }
        }


        UIElement GetMenu(object viewModel, string customType)
        {
            var key = new Tuple<string, object>(customType, viewModel);
            // Try and get cached menu.
            WeakReference<UIElement> cachedMenu = null;
            if (!Cache.TryGetValue(key, out cachedMenu))
            {
                // The new entry starts with no target, so the code below treats a first lookup the
                // same as a collected view and builds a fresh one.
                Cache.Add(key, cachedMenu = new WeakReference<UIElement>(null));
            }

            UIElement menu = null;

            // Create new menu with proper databind to view model.
            if (!cachedMenu.TryGetTarget(out menu))
            {
                Logger.Info("Creating fresh view.");
                // For example, customType "Search" gives the context "SearchMenu", and the default
                // empty string gives plain "Menu".
                menu = ViewLocator.LocateForModel(viewModel, null, customType + MenuContext);
                ViewModelBinder.Bind(viewModel, menu, customType + MenuContext);

                cachedMenu.SetTarget(menu);
            }
            else
            {
                Logger.Debug("Menu retrieved from cache.");
            }

            return menu;
        }
    }

}
