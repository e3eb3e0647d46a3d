using System;

namespace LansaNix
{
    /// <summary>
    /// Marks a static method that native code calls through a delegate of the given type, as Mono's
    /// AOT compiler needs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }
}
