/*
 * Keeps a list of registrations keyed by type and tag, each holding a factory and an optional
 * cached value. Resolve looks up the exact type and tag. On a miss it asks the resolver registered
 * for that type to add a registration, then resolves again. ResolveMany returns registrations
 * whose type is assignable to the request, followed by results from every resolver. Registering
 * the same type and tag twice throws, so a lookup finds at most one entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelveRel.Ioc
{
    internal class IocContainerBuiltIn : IIocContainer
    {
        private class DependencyInfo
        {
            public Type Type;
            public Func<object> Resolver;
            public object Value;
            public bool Cacheable;
            public string Tag = "";

            public T Get<T>()
            {
                if (!Cacheable)
                    return (T)Resolver();

                return EnsureValueAndReturn<T>();
            }

            private T EnsureValueAndReturn<T>()
            {
                // A cacheable entry runs its factory on the first Get. A null result is not kept,
                // so the factory runs again on the next call.
                if (Value == null)
                    Value = Resolver();

                return (T)Value;
            }
        }

        private List<DependencyInfo> _container = new List<DependencyInfo>();
        private Dictionary<Type, IIocResolver> _resolvers = new Dictionary<Type, IIocResolver>();

        public T Resolve<T>(string tag = "")
        {
            var dependency = _container.SingleOrDefault(dep => dep.Type == typeof(T) && dep.Tag == tag);
            if (dependency == null)
            {
                // When no resolver exists for T, resolution fails with NullReferenceException.
                // Otherwise the new registration lets the recursive call below succeed.
                if (!TryRegisterWithResolvers<T>(tag))
                    throw new NullReferenceException("No hay registrado un servicio para el tipo " + typeof(T));

                return Resolve<T>(tag);
            }

            return dependency.Get<T>();
        }

        public void Register<T>(Func<object> valueFactory, string tag = "")
        {
            // Registrations made here are always cacheable, so each factory runs once per
            // container unless it returns null.
            RegisterCore<T>(valueFactory, tag, true);
        }

        public void RegisterCore<T>(Func<object> valueFactory, string tag, bool canBeCached)
        {
            var type = typeof(T);
            if (IsTypeRegistered(type, tag))
                throw new ArgumentException("Ya hay un servicio registrado para " + type.Name + ":" + tag);

            var dependency = new DependencyInfo
            {
                Tag = tag,
                Type = typeof(T),
                Resolver = valueFactory,
                Cacheable = canBeCached,
                Value = null
            };
            _container.Add(dependency);
        }

        private bool IsTypeRegistered(Type type, string tag)
        {
            return _container.Any(info => info.Type == type && info.Tag == tag);
        }

        public void Register<T>(object instance, string tag = "")
        {
            Register<T>(() => instance, tag);
        }

        public void RegisterResolver<T>(IIocResolver resolver)
        {
            _resolvers.Add(typeof(T), resolver);
        }

        private bool TryRegisterWithResolvers<T>(string tag)
        {
            var type = typeof(T);
            if (!_resolvers.ContainsKey(type))
                return false;

            var resolver = _resolvers[type];
            // Cacheability is asked of the resolver once, when this registration is made, and
            // every later factory call passes the same tag.
            RegisterCore<T>(() => resolver.TryResolve(tag), tag, resolver.CanBeCached(tag));
            return true;
        }

        public IEnumerable<T> ResolveMany<T>(string tag = "")
        {
            var type = typeof(T);
            foreach (var dependency in _container.Where(d => d.Tag == tag))
            {
                if (type.IsAssignableFrom(dependency.Type))
                    yield return dependency.Get<T>();
            }

            foreach (var resolver in _resolvers.Values)
            {
                // A resolver that itself implements T is yielded as an item, then each tag it
                // reports for T is resolved. These results bypass the registration list and are
                // never cached.
                if (resolver is T)
                    yield return (T)resolver;

                foreach (var resolverTag in resolver.QueryTagsOfType<T>())
                {
                    yield return (T)resolver.TryResolve(resolverTag);
                }
            }
        }
    }
}
