using System;
using System.Collections.Generic;
using System.Reflection;

namespace Nokia.Antares
{
    /// <summary>
    /// Base of the support modules: holds the services that the module delivers to its actions
    /// through their <see cref="DependencyAttribute"/> fields.
    /// </summary>
    public abstract class SupportModule : ISupportModule
    {
        /// <summary>
        /// Registered services by type.
        /// </summary>
        private readonly Dictionary<Type, object> dependencies = new Dictionary<Type, object>();

        /// <summary>
        /// Deliver required services to the action: every non-public instance field marked with
        /// <see cref="DependencyAttribute"/> whose type is registered gets the registered service.
        /// </summary>
        /// <param name="action">An action.</param>
        public void SatisfyDependencies(IAction action)
        {
            // For the runtime type these flags return its own private fields and inherited
            // protected or internal ones, but not private fields declared in base classes.
            foreach (var field in action.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                object dependency;
                // The match is on the exact field type: a field typed as an interface gets nothing
                // if the service was registered under its concrete type. Fields with no
                // registration keep their current value.
                if (Attribute.IsDefined(field, typeof(DependencyAttribute)) && this.dependencies.TryGetValue(field.FieldType, out dependency))
                {
                    field.SetValue(action, dependency);
                }
            }
        }

        /// <summary>
        /// Verifies action service requirements.
        /// </summary>
        /// <param name="contractAttribute">Contract attribute.</param>
        /// <returns>True if the contract is served by this module.</returns>
        public abstract bool VerifyContract(ContractAttribute contractAttribute);

        /// <summary>
        /// Registers a service for the action fields of the given type.
        /// </summary>
        /// <param name="type">The field type that the service fills.</param>
        /// <param name="dependency">The service.</param>
        protected void AddDependency(Type type, object dependency)
        {
            // A second registration for the same type replaces the first one.
            this.dependencies[type] = dependency;
        }

        /// <summary>
        /// Gets the service registered for the given type.
        /// </summary>
        /// <typeparam name="T">The registered type.</typeparam>
        /// <returns>The service.</returns>
        protected T GetDependency<T>()
        {
            // Throws KeyNotFoundException when nothing is registered for T, and
            // InvalidCastException when the registered object is not a T.
            return (T)this.dependencies[typeof(T)];
        }
    }
}
