/*
 * A behavior trigger that lets an InputBinding, such as a key gesture, fire the trigger's actions.
 * The trigger installs itself as the binding's command. While the associated element is loaded,
 * the binding is added to that element, or to its enclosing Window when global, and it is removed
 * again on unload. Execute passes the command parameter straight to the attached actions.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using MetroLog;

namespace JalviNex.Win.Utilities
{
	public class InputBindingTrigger : TriggerBase<FrameworkElement>, ICommand
	{
		private static readonly ILogger Logger = LogManagerFactory.DefaultLogManager.GetLogger("Win.InputBinding");

		/// <summary>
		/// Records where the binding was added, so unloading removes it from that same element.
		/// </summary>
		private FrameworkElement AttachedTo;

		public static readonly DependencyProperty InputBindingProperty = DependencyProperty.Register("InputBinding", typeof(InputBinding),
			typeof(InputBindingTrigger), new PropertyMetadata(null));

		public InputBinding InputBinding
		{
			get { return (InputBinding)GetValue(InputBindingProperty); }
			set { SetValue(InputBindingProperty, value); }
		}

		/// <summary>
		/// Attach to the window instead of the associated object.
		/// </summary>
		public bool IsGlobal { get; set; }

		/// <summary>
		/// CanExecute is constant, so this event is never raised; the empty delegate keeps it
		/// non-null.
		/// </summary>
		public event EventHandler CanExecuteChanged = delegate { };

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			this.InvokeActions(parameter);
		}

		protected override void OnAttached()
		{
			// With no binding set, no load handlers are hooked and the trigger never fires.
			if (InputBinding != null) {
				InputBinding.Command = this;
				AssociatedObject.Loaded += AttachToObject;
				AssociatedObject.Unloaded += DetachFromObject;
			}
			base.OnAttached();
		}

		private void AttachToObject(object sender, EventArgs e)
		{
			// The target is chosen on each Loaded, so a global binding goes to whichever window
			// holds the element at that moment.
			this.AttachedTo = IsGlobal ? FindParentWindow() : this.AssociatedObject;
			Logger.Debug("Attaching {0} input to the {1}.", IsGlobal ? " global" : "", AttachedTo.GetType().FullName);
			AttachedTo.InputBindings.Add(InputBinding);
		}

		private void DetachFromObject(object sender, EventArgs e)
		{
			Logger.Debug("Detaching {0} input binding from the {1}.", IsGlobal ? "global" : "", AttachedTo.GetType().FullName);
			AttachedTo.InputBindings.Remove(InputBinding);
			// Clearing the target pairs each removal with the next Loaded, which adds the binding
			// afresh.
			AttachedTo = null;
		}

		private FrameworkElement FindParentWindow()
		{
			FrameworkElement fe = AssociatedObject;
			// Walks logical parents until it reaches a Window; where the chain ends without one,
			// the binding stays on the associated object.
			while (fe != null && !(fe is Window)) {
				fe = fe.Parent as FrameworkElement;
			}
			return fe ?? AssociatedObject;
		}
	}
}
