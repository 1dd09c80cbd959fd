// Stand-in for the Blend SDK's System.Windows.Interactivity (compile-only: WPF is not run here): the
// behaviour and trigger-action base classes that the code derives from. Attach/Detach tie one to an
// object and run the derived class's hooks.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    public abstract class TriggerAction<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject) => AssociatedObject = (T)dependencyObject;

        public void Detach() => AssociatedObject = null;

        protected abstract void Invoke(object parameter);
    }
}
