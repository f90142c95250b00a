using System;
using System.Linq;
using Ninject.Syntax;
using Ninject.Activation;
using Ninject.Parameters;
using Ninject.Extensions.NamedScope;

namespace JalviNex.Core.Utilities
{
    /// <summary>
    /// Ninject helpers
    /// </summary>
    public static class NinjectExtensions
    {
        /// <summary>
        /// Binds when a specific parameter with its value is present in the request.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="syntax">The syntax.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="value">The value.</param>
        /// <returns>Any further syntax.</returns>
        public static IBindingInNamedWithOrOnSyntax<T> WhenParameterEquals<T>(this IBindingWhenSyntax<T> syntax, String parameter, Object value)
        {
            // Only requests that carry this parameter with an equal value select the binding; a
            // missing parameter never matches.
            return syntax.When(r => r.ParameterEqualsTo(parameter, value));
        }

        /// <summary>
        /// Binds when nonof the parameters by the specified name are present.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="syntax">The syntax.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Any further syntax.</returns>
        public static IBindingInNamedWithOrOnSyntax<T> WhenDoesNotHaveParameter<T>(this IBindingWhenSyntax<T> syntax, String parameter)
        {
            // Parameters are matched by name only, so any value under that name blocks this
            // binding.
            return syntax.When(r => ! r.HasParameter(parameter));
        }

        /// <summary>
        /// When defining a binding, becomes named singleton. If any underlying context
        /// has a parameter with a name equal to <paramref name="scopeParameterName"/>,
        /// all new any instantiations will use the same value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="syntax">The syntax.</param>
        /// <param name="scopeParameterName">Name of the scope parameter to look for, or in not in context, to name.</param>
        public static void DefinesNamedSingletonScope<T>(this IBindingInSyntax<T> syntax, String scopeParameterName)
        {
            // The scope object returned here is what Ninject caches instances against, so every
            // resolution sharing the same named scope parameter gets the same instance.
            syntax.InScope(ctx => {
                //Look up context and parent contexts.
                var ns = ctx.GetNamedScope(scopeParameterName);

                if (ns == null)
                {
                    // Adding the parameter to the current context makes this resolution the owner
                    // of a new scope that child resolutions will find.
                    ctx.Parameters.Add(ns = new NamedScopeParameter(scopeParameterName));
                }

                return ns.Scope;
            });
        }

        /// <summary>
        /// Gets the named scope.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="scopeParameterName">Name of the scope parameter.</param>
        /// <returns></returns>
        private static NamedScopeParameter GetNamedScope(this IContext context, String scopeParameterName)
        {
            // The walk goes from the current context up through parent contexts, so the nearest
            // scope with that name wins.
            for (var ctx = context; ctx != null; ctx = ctx.Request.ParentContext)
            {
                // SingleOrDefault throws if one context holds two scope parameters with the same
                // name.
                var ns = ctx.Parameters.OfType<NamedScopeParameter>()
                                       .SingleOrDefault(p => p.Name == scopeParameterName);

                if (ns != null) return ns;
            }

            return null;
        }

        /// <summary>
        /// Determines whether the specified request has the parameter.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        ///   <c>true</c> if the specified request has the parameter; otherwise, <c>false</c>.
        /// </returns>
        private static Boolean HasParameter(this IRequest request, String name)
        {
            foreach (var param in request.Parameters)
            {
                if (param.Name == name)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified request has a given parameter matching the supplied value.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the specified request has the parameter; otherwise, <c>false</c>.
        /// </returns>
        private static Boolean ParameterEqualsTo(this IRequest request, String name, Object value)
        {
            foreach (var param in request.Parameters
                                         .OfType<Parameter>())
            {
                if (param.Name == name)
                {
                    // The value is computed with the parent context and target, as the parameter
                    // would see it during injection.
                    var paramValue = param.GetValue(request.ParentContext, request.Target);

                    // Equals is called on the expected value, so a null expected value matches
                    // only a null parameter value.
                    return value != null ? value.Equals(paramValue) : value == paramValue;
                }
            }

            return false;
        }
    }
}
