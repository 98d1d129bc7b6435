// Stand-in for WebActivatorEx, which NuGet does not serve here: runs the PreApplicationStartMethod
// attributes of the site's assemblies before the application starts, and their
// ApplicationShutdownMethod attributes when its application domain ends.
using System;
using System.Linq;
using System.Reflection;
using System.Web.Compilation;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) { Type = type; MethodName = methodName; }

        public Type Type { get; }
        public string MethodName { get; }

        public void InvokeMethod() => Type.GetMethod(MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            var assemblies = BuildManager.GetReferencedAssemblies().Cast<Assembly>().ToList();
            // Start methods run in the order their attributes are found, because this stub has no
            // Order property like WebActivatorEx's for sorting them.
            foreach (var start in assemblies.SelectMany(a => a.GetCustomAttributes<PreApplicationStartMethodAttribute>()))
            {
                if (start is ApplicationShutdownMethodAttribute stop)
                    AppDomain.CurrentDomain.DomainUnload += (sender, e) => stop.InvokeMethod();
                else
                    start.InvokeMethod();
            }
        }
    }
}
