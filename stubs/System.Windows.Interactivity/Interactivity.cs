// Stand-in for System.Windows.Interactivity: the members this program's InputBindingTrigger and
// Caliburn.Micro's ActionMessage and message parser call. Triggers attach to an element through
// Interaction.Triggers and run their actions, which attach to the same element.
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }
        void Attach(DependencyObject dependencyObject);
        void Detach();
    }

    /// <summary>
    /// Items added while the collection is attached are attached to the same object.
    /// </summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject where T : DependencyObject, IAttachedObject
    {
        internal AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            foreach (T item in this)
                item.Attach(dependencyObject);
        }

        public void Detach()
        {
            foreach (T item in this)
                item.Detach();
            AssociatedObject = null;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems)
                    item.Detach();
            }
            if (e.NewItems != null && AssociatedObject != null)
            {
                foreach (T item in e.NewItems)
                    item.Attach(AssociatedObject);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType(), true);
        }
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
    }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
    }

    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// The triggers of the object, created and attached to it on first use.
        /// </summary>
        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
                triggers.Attach(obj);
            }
            return triggers;
        }
    }

    public abstract class TriggerAction : Animatable, IAttachedObject
    {
        internal TriggerAction()
        {
        }

        protected DependencyObject AssociatedObject { get; private set; }

        DependencyObject IAttachedObject.AssociatedObject => AssociatedObject;

        /// <summary>
        /// Any object is taken here, even while already attached elsewhere or when the
        /// TypeConstraint attribute rules it out; the Blend SDK throws InvalidOperationException in
        /// both cases, while here a wrong type shows only as an InvalidCastException when
        /// TriggerAction&lt;T&gt; reads AssociatedObject.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        internal void CallInvoke(object parameter)
        {
            // Invoke runs every time here; the SDK's TriggerAction has an IsEnabled property and
            // skips actions that are disabled.
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected TriggerAction()
        {
        }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : Animatable, IAttachedObject
    {
        internal TriggerBase()
        {
            Actions = new TriggerActionCollection();
        }

        public TriggerActionCollection Actions { get; }

        protected DependencyObject AssociatedObject { get; private set; }

        DependencyObject IAttachedObject.AssociatedObject => AssociatedObject;

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            Actions.Attach(dependencyObject);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            Actions.Detach();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        /// <summary>
        /// Runs every action with the parameter, such as the arguments of an event.
        /// </summary>
        protected void InvokeActions(object parameter)
        {
            // No PreviewInvoke event is raised first, so nothing can cancel the actions as it can
            // in the SDK.
            foreach (TriggerAction action in Actions)
                action.CallInvoke(parameter);
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class TriggerBase<T> : TriggerBase where T : DependencyObject
    {
        protected TriggerBase()
        {
        }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>
    /// Runs its actions whenever the object it is attached to raises the event named EventName.
    /// </summary>
    public class EventTrigger : TriggerBase<DependencyObject>
    {
        private static readonly MethodInfo OnEventMethod = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);
        private EventInfo Event;
        private Delegate Handler;

        /// <summary>
        /// A plain property with no default here, so a null name makes GetEvent throw
        /// ArgumentNullException on attach; in the SDK EventName is a dependency property that
        /// defaults to "Loaded", and the trigger can also listen on a SourceObject or SourceName
        /// instead of the object it is attached to.
        /// </summary>
        public string EventName { get; set; }

        protected override void OnAttached()
        {
            Event = AssociatedObject.GetType().GetEvent(EventName);
            if (Event == null)
                throw new ArgumentException("'" + AssociatedObject.GetType().Name + "' has no event '" + EventName + "'.");
            Handler = Delegate.CreateDelegate(Event.EventHandlerType, this, OnEventMethod);
            Event.AddEventHandler(AssociatedObject, Handler);
        }

        protected override void OnDetaching()
        {
            Event?.RemoveEventHandler(AssociatedObject, Handler);
        }

        private void OnEvent(object sender, EventArgs e)
        {
            InvokeActions(e);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class DefaultTriggerAttribute : Attribute
    {
        public DefaultTriggerAttribute(Type targetType, Type triggerType, object parameter)
        {
            TargetType = targetType;
            TriggerType = triggerType;
            Parameter = parameter;
        }

        public Type TargetType { get; }
        public Type TriggerType { get; }
        public object Parameter { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TypeConstraintAttribute : Attribute
    {
        public TypeConstraintAttribute(Type constraint)
        {
            Constraint = constraint;
        }

        public Type Constraint { get; }
    }
}
