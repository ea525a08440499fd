// Replacement of the Ninject package for this build: a small reflection container with the Ninject calls the app makes.
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject.Modules;
using Ninject.Planning.Bindings;

namespace Ninject
{
    public interface IKernel
    {
        T Get<T>();
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, BindingBuilder> _bindings = new Dictionary<Type, BindingBuilder>();

        public StandardKernel(params NinjectModule[] modules)
        {
            foreach (var module in modules)
            {
                module.Load();
                // A later binding for the same service replaces an earlier one; Ninject keeps both
                // and throws on Get when more than one matches.
                foreach (var binding in module.Bindings)
                    _bindings[binding.Service] = binding;
            }
        }

        public T Get<T>() => (T)Resolve(typeof(T));

        private object Resolve(Type type)
        {
            if (!_bindings.TryGetValue(type, out var binding)
                && !(type.IsGenericType && _bindings.TryGetValue(type.GetGenericTypeDefinition(), out binding)))
                return Create(type);
            var target = binding.Target.IsGenericTypeDefinition ? binding.Target.MakeGenericType(type.GetGenericArguments()) : binding.Target;
            if (!binding.Singleton)
                return Create(target);
            lock (binding)
                return binding.Instance ??= Create(target);
        }

        // Unbound concrete classes are built as Ninject builds them: transient, through their widest public constructor.
        private object Create(Type type)
        {
            // Ninject throws ActivationException here instead.
            if (type.IsAbstract)
                throw new InvalidOperationException("Error activating " + type.Name + ": no binding is available");
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return ctor.Invoke(ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }
}

namespace Ninject.Modules
{
    public abstract class NinjectModule
    {
        internal readonly List<BindingBuilder> Bindings = new List<BindingBuilder>();

        public abstract void Load();

        public BindingBuilder Bind<T>() => Bind(typeof(T));

        public BindingBuilder Bind(Type service)
        {
            var binding = new BindingBuilder { Service = service, Target = service };
            Bindings.Add(binding);
            return binding;
        }
    }
}

namespace Ninject.Planning.Bindings
{
    public class BindingBuilder
    {
        internal Type Service, Target;
        internal bool Singleton;
        internal object Instance;

        public BindingBuilder To<T>() => To(typeof(T));

        public BindingBuilder To(Type target)
        {
            Target = target;
            return this;
        }

        public BindingBuilder InSingletonScope()
        {
            Singleton = true;
            return this;
        }
    }
}
