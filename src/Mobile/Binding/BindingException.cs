using System;

namespace LansaNix.Mobile.Binding
{
    /// <summary>
    /// A script value that could not be read. Message holds {0} for the argument's number.
    /// </summary>
    public class BindingException : Exception
    {
        public BindingException(ScriptCallErrorType error, string message) : base(message)
        {
            Error = error;
        }

        public readonly ScriptCallErrorType Error;
    }
}
