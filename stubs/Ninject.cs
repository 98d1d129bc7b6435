// Stand-in for Ninject and Ninject.Web.Common, which NuGet does not serve here: a small kernel that
// builds the types bound to it (and concrete types through their largest constructor), the bootstrapper
// that holds it, the HTTP modules that NinjectWebCommon registers, and the MVC dependency resolver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject
{
    public interface IContext
    {
        IKernel Kernel { get; }
    }

    public interface IKernel : IDisposable
    {
        Syntax.IBindingToSyntax<T> Bind<T>();
        object TryGet(Type service);
        IEnumerable<object> GetAll(Type service);
    }

    public class StandardKernel : IKernel, IContext
    {
        readonly List<KeyValuePair<Type, Func<object>>> bindings = new List<KeyValuePair<Type, Func<object>>>();

        public IKernel Kernel => this;

        public Syntax.IBindingToSyntax<T> Bind<T>() => new Syntax.Binding<T>(this);

        internal void Add(Type service, Func<object> create) => bindings.Add(new KeyValuePair<Type, Func<object>>(service, create));

        public IEnumerable<object> GetAll(Type service) =>
            bindings.Where(b => b.Key == service).Select(b => b.Value()).ToList();

        // An unbound interface or abstract type gives null; a concrete one is built as if bound to itself.
        public object TryGet(Type service)
        {
            var found = bindings.LastOrDefault(b => b.Key == service);
            if (found.Value != null) return found.Value();
            return service.IsAbstract || service.IsInterface ? null : Create(service);
        }

        internal object Create(Type type)
        {
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault()
                ?? throw new InvalidOperationException("No public constructor on " + type);
            var args = ctor.GetParameters().Select(p => TryGet(p.ParameterType)
                ?? throw new InvalidOperationException("Nothing is bound to " + p.ParameterType + " for " + type)).ToArray();
            return Track(ctor.Invoke(args));
        }

        // What is made while a request runs is released by OnePerRequestHttpModule when it ends.
        static object Track(object made)
        {
            var context = HttpContext.Current;
            if (made is IDisposable && context != null)
            {
                var made1 = context.Items[typeof(StandardKernel)] as List<IDisposable> ?? new List<IDisposable>();
                made1.Add((IDisposable)made);
                context.Items[typeof(StandardKernel)] = made1;
            }
            return made;
        }

        public void Dispose() => bindings.Clear();
    }
}

namespace Ninject.Syntax
{
    public interface IBindingToSyntax<T>
    {
        void To<TImplementation>() where TImplementation : T;
        void ToMethod(Func<IContext, T> method);
    }

    class Binding<T> : IBindingToSyntax<T>
    {
        readonly StandardKernel kernel;

        public Binding(StandardKernel kernel) { this.kernel = kernel; }

        public void To<TImplementation>() where TImplementation : T =>
            kernel.Add(typeof(T), () => kernel.Create(typeof(TImplementation)));

        public void ToMethod(Func<IContext, T> method) => kernel.Add(typeof(T), () => method(kernel));
    }
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        static IKernel kernel;

        public IKernel Kernel => kernel;

        public void Initialize(Func<IKernel> createKernelCallback) => kernel = createKernelCallback();

        public void ShutDown()
        {
            kernel?.Dispose();
            kernel = null;
        }
    }

    // Starts the HTTP modules bound in the kernel for each HttpApplication.
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            foreach (IHttpModule module in new Bootstrapper().Kernel.GetAll(typeof(IHttpModule))) module.Init(context);
        }

        public void Dispose() { }
    }

    // Disposes, when a request ends, what the kernel made for it.
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) =>
            context.EndRequest += (sender, e) =>
            {
                var made = ((HttpApplication)sender).Context.Items[typeof(StandardKernel)] as List<IDisposable>;
                made?.ForEach(m => m.Dispose());
            };

        public void Dispose() { }
    }

    // Hands the application's MVC over to the kernel: every controller and service MVC resolves comes from it.
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        readonly Func<IKernel> lazyKernel;

        public HttpApplicationInitializationHttpModule(Func<IKernel> lazyKernel) { this.lazyKernel = lazyKernel; }

        public void Init(HttpApplication context) => DependencyResolver.SetResolver(new NinjectDependencyResolver(lazyKernel()));

        public void Dispose() { }
    }

    class NinjectDependencyResolver : IDependencyResolver
    {
        readonly IKernel kernel;

        public NinjectDependencyResolver(IKernel kernel) { this.kernel = kernel; }

        public object GetService(Type serviceType) => kernel.TryGet(serviceType);

        public IEnumerable<object> GetServices(Type serviceType) => kernel.GetAll(serviceType);
    }
}
