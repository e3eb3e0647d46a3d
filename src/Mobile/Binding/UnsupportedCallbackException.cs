using System;

namespace LansaNix.Mobile.Binding
{
    /// <summary>
    /// A handler passed to BindCall or RegisterForEvent whose signature no invoker supports.
    /// </summary>
    public class UnsupportedCallbackException : Exception
    {
        public UnsupportedCallbackException(string message) : base(message)
        {
        }
    }
}
