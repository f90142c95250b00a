// Stand-in for Ninject.Extensions.NamedScope: only the members this program calls.
using System.Linq;
using Ninject.Parameters;
using Ninject.Syntax;

namespace Ninject.Extensions.NamedScope
{
    /// <summary>
    /// Marks a context as the root of a named scope; Scope is the object that instances bound in
    /// that scope are cached against.
    /// </summary>
    public class NamedScopeParameter : Parameter
    {
        public NamedScopeParameter(string name) : base(name, (object)null, false)
        {
            Scope = new object();
        }

        public object Scope { get; }
    }

    public static class NamedScopeExtensionMethods
    {
        /// <summary>
        /// Each instance of the binding opens a new scope of that name for what it requests.
        /// </summary>
        public static IBindingNamedWithOrOnSyntax<T> DefinesNamedScope<T>(this IBindingInSyntax<T> syntax, string scopeName)
        {
            return syntax.InScope(context =>
            {
                if (!context.Parameters.OfType<NamedScopeParameter>().Any(p => p.Name == scopeName))
                    context.Parameters.Add(new NamedScopeParameter(scopeName));
                return null;
            });
        }

        /// <summary>
        /// One instance per scope of that name, the nearest one up the chain of requests.
        /// </summary>
        public static IBindingNamedWithOrOnSyntax<T> InNamedScope<T>(this IBindingInSyntax<T> syntax, string scopeName)
        {
            return syntax.InScope(context =>
            {
                for (var current = context; current != null; current = current.Request.ParentContext)
                {
                    var parameter = current.Parameters.OfType<NamedScopeParameter>().FirstOrDefault(p => p.Name == scopeName);
                    if (parameter != null)
                        return parameter.Scope;
                }
                throw new ActivationException("No scope named '" + scopeName + "' encloses the request for " + context.Request.Service.FullName + ".");
            });
        }
    }
}
