/*
 * Maps runtime types to pages that are built lazily. Each subclass registers one builder per type.
 * A page is built on the first Resolve for its type and the same instance is returned afterwards.
 * Disposing the factory disposes only the pages that were actually built. AccionesPagesFactory
 * registers four action editors that share one dialog provider. It returns the editor for an
 * action's exact type after assigning the action to it.
 */
using System;
using System.Collections.Generic;
using AoComponents.Model.Programaciones;
using AoComponents.Services;

namespace AoComponents.Views.Pages
{
    public abstract class PageFactory<T> : IDisposable
        where T : IDisposable
    {
        private Dictionary<Type, Lazy<T>> _container = new Dictionary<Type, Lazy<T>>();

        protected void AddPage(Type tipo, Func<T> builderFunc)
        {
            // Dictionary.Add throws ArgumentException if the same type is registered twice.
            _container.Add(tipo, new Lazy<T>(builderFunc));
        }

        protected T Resolve(Type tipo)
        {
            // Matches the exact type only. An unregistered type, including a subclass of a
            // registered one, throws KeyNotFoundException.
            return _container[tipo].Value;
        }

        public void Dispose()
        {
            foreach (var lazy in _container.Values)
            {
                // Skipping values that were never created avoids building pages just to dispose
                // them.
                if (lazy.IsValueCreated)
                    lazy.Value.Dispose();
            }

        }
    }

    public class AccionesPagesFactory : PageFactory<EditorAccionPage>
    {
        private IAipServerDialogProvider _dialogProvider;

        public AccionesPagesFactory(IAipServerDialogProvider dialogNavigator)
        {
            _dialogProvider = dialogNavigator;
            AddPage(typeof(AccionCambioCanal), () => new EditorCambiarCanalPage(_dialogProvider));
            AddPage(typeof(AccionCambioVolumen), () => new EditorCambiarVolumenPage(_dialogProvider));
            AddPage(typeof(AccionReproducirEmisor), () => new EditorReproducirEmisorPage(_dialogProvider));
            AddPage(typeof(AccionSilenciarCanal), () => new EditorSilenciarCanalPage(_dialogProvider));
        }

        public EditorAccionPage GetAccionPage(AccionProgramacion accion)
        {
            // Every action of the same runtime type gets the same page instance, so each call
            // overwrites that page's Accion.
            var page = Resolve(accion.GetType());
            page.Accion = accion;
            return page;
        }
    }
}
