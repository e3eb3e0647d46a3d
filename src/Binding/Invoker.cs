using System;
using System.Reflection;
using LansaNix.Mobile;

namespace LansaNix.Binding
{
    static class Invoker
    {
        /// <summary>
        /// Runs callback when the arguments are valid, then sends the call id and the result. A
        /// callback that throws fails the page's call with its message; the exception never reaches
        /// native code. With ignoreResult a null result is sent instead of the callback's.
        /// </summary>
        internal static void ExecuteAndSendResult(Binder binder, Delegate callback, object[] arguments, double id, bool argumentsValid, bool ignoreResult)
        {
            object result = null;
            if (argumentsValid)
            {
                try
                {
                    result = callback.DynamicInvoke(arguments);
                }
                catch (TargetInvocationException exception)
                {
                    binder.ScriptError(ScriptCallErrorType.SCE_ExceptionThrown, exception.InnerException.Message);
                }
            }

            Exporter exporter = binder.GetExporter();
            exporter.Export(id);
            exporter.Export(ignoreResult ? null : result);
            binder.SendResult(exporter);
        }
    }
}
