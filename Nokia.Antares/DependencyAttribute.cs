using System;

namespace Nokia.Antares
{
    /// <summary>
    /// Marks a non-public instance field of an action that the context fills before execution:
    /// with a service a support module registered for the field's type, or with the action context itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class DependencyAttribute : Attribute
    {
    }
}
