/*
 * Binds a controller to one view at a time and turns the view's load, activation, deactivation and
 * dialog-close events into protected virtual hooks that derived controllers override. An optional
 * lifetime finalizer's Finalizing event feeds a hook the same way. Assigning View is the single
 * entry point: it unhooks and releases the old view, hooks the new one, hands it this controller
 * and then signals the change. Closing a dialog view assigns null, which runs the same release
 * path, and the finalizer subscription removes itself once it fires.
 */
using System;
using System.ComponentModel;
using TelveRel.Localization;

namespace TelveRel
{
  public class BaseViewController<T> : INotifyPropertyChanged, IController<T> where T : class, IView
  {
    private T _view;

    private ILifetimeFinalizer _lifetimeFinalizer;

    /// <summary>
    /// Resolved from the container on every access rather than cached.
    /// </summary>
    protected IStringResources ResourceManager
    {
      get { return IocContainer.Current.Resolve<IStringResources>(""); }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public T View
    {
      get { return _view; }
      set
      {
        // Reassigning the same view does nothing, so events are never subscribed twice.
        if (Equals(_view, value))
          return;

        if (_view != null)
        {
          DettachEvents(_view);
          _view.DisposeController();
          // Runs after the old view is unhooked but while View still returns it.
          OnViewChanging();
        }

        _view = value;

        if (_view != null)
        {
          AttachEvents(_view);
          SetViewAsFinalizerIfCan(_view);
          _view.SetController(this);
        }

        // Also raised when the view is cleared to null.
        OnViewChanged();
      }
    }

    private void SetViewAsFinalizerIfCan(T view)
    {
      // Only the first view that implements ILifetimeFinalizer is adopted; later views leave an
      // existing finalizer in place, and replacing the view does not clear it.
      if (LifetimeFinalizer != null) return;
      var finalizer = view as ILifetimeFinalizer;
      if (finalizer != null)
        LifetimeFinalizer = finalizer;
    }

    public ILifetimeFinalizer LifetimeFinalizer
    {
      get { return _lifetimeFinalizer; }
      set
      {
        // Moving the handler from the old finalizer to the new one keeps at most one subscription.
        if (_lifetimeFinalizer == value) return;
        if (_lifetimeFinalizer != null)
          _lifetimeFinalizer.Finalizing -= LifetimeFinalizer_Finalizing;
        _lifetimeFinalizer = value;
        if (_lifetimeFinalizer != null)
          _lifetimeFinalizer.Finalizing += LifetimeFinalizer_Finalizing;
      }
    }

    private void AttachEvents(T view)
    {
      view.Load += View_Loaded;
      view.Activated += View_Activated;
      view.Deactivate += View_Deactivate;
      var dialog = view as IDialogView;
      if (dialog != null)
        dialog.Closed += View_Closed;
    }

    private void DettachEvents(T view)
    {
      view.Load -= View_Loaded;
      view.Activated -= View_Activated;
      view.Deactivate -= View_Deactivate;
      var dialog = view as IDialogView;
      if (dialog != null)
        dialog.Closed -= View_Closed;
    }

    void View_Closed(object sender, EventArgs e)
    {
      OnViewClosed();
      // Clearing View detaches these handlers and calls DisposeController on the closed dialog.
      View = default(T);
    }


    void View_Loaded(object sender, EventArgs e)
    {
      OnViewLoaded();
    }


    void View_Deactivate(object sender, EventArgs e)
    {
      OnViewDeactivate();
    }

    void View_Activated(object sender, EventArgs e)
    {
      OnViewActivated();
    }

    private void LifetimeFinalizer_Finalizing(object sender, EventArgs e)
    {
      OnFinalizing();
      // Unsubscribes so the hook runs once per finalizer.
      LifetimeFinalizer = null;
    }


    protected virtual void OnViewChanged()
    {
      return;
    }

    protected virtual void OnViewChanging()
    {
      return;
    }

    protected virtual void OnViewClosed()
    {
      return;
    }

    protected virtual void OnViewLoaded()
    {
      return;
    }

    protected virtual void OnViewActivated()
    {
      return;
    }

    protected virtual void OnViewDeactivate()
    {
      return;
    }

    protected virtual void OnFinalizing()
    {
      return;
    }

    protected void RaisePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
