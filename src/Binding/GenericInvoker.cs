using System;
using System.Linq;
using System.Reflection;

namespace LansaNix.Binding
{
    /**
     * Invoker used when the invoked callback has signature:
     *
     * delegate(string bindingName, LansaNix.Mobile.Binding.Value[] arguments);
     *
     * Where bindingName is the name of the callback being invoked and arguments
     * are the values that have been passed to the function from JavaScript.
     */
     
    class GenericInvoker
    {
        private System.Delegate Callback;
        private Binder Binder;
        private object[] Arguments;

        static Type[] GenericSignature;

        /// <summary>
        /// Accepts only callbacks whose parameters are exactly (string, Value[]). Anything else
        /// throws UnsupportedCallbackException at construction.
        /// </summary>
        internal GenericInvoker(Binder binder, System.Delegate callback)
        {
            Binder = binder;
            Callback = callback;

            // One argument array is reused by every Invoke on this instance.
            Arguments = new Object[2];

            if (GenericSignature == null)
            {
                GenericSignature = new Type[] { typeof(string), typeof(LansaNix.Mobile.Binding.Value[]) };
            }

            var parameters = Callback.Method.GetParameters().Select(parameter => parameter.ParameterType);

            if (!parameters.SequenceEqual(GenericSignature))
            {
                throw new LansaNix.Mobile.Binding.UnsupportedCallbackException("Generic callback must have signature (string, LansaNix.Binding.Value[])");
            }
        }

        // Read the arguments, and invoke the callback
        internal void Invoke(IntPtr data, double id)
        {
            Importer importer = Binder.GetImporter(data);
            // Assume that all of the arguments are valid.
            bool argumentsValid = true;
            
            // The count includes the binding name, so there are argumentCount - 1 script values: a
            // count of 4 gives 3 values.
            int argumentCount = importer.BeginArgumentList();

            try
            {
                Arguments[0] = importer.Read<string>();
            }
            catch (LansaNix.Mobile.Binding.BindingException exception)
            {
                // A failure to read the name is reported as argument 1.
                Binder.InvalidArgument(exception.Error, String.Format(exception.Message, "1"));
                argumentsValid = false;
            }

            // Expects at least one argument, the binding name.
            LansaNix.Mobile.Binding.Value[] values = new LansaNix.Mobile.Binding.Value[argumentCount - 1];

            for (int i = 1; i < argumentCount; ++i)
            {
                try
                {
                    // A failed read is reported and the loop continues, so every bad argument is
                    // reported before the call is skipped.
                    values[i - 1] = importer.Read<LansaNix.Mobile.Binding.Value>();
                }
                catch (LansaNix.Mobile.Binding.BindingException exception)
                {
                    Binder.InvalidArgument(exception.Error, String.Format(exception.Message, i));
                    argumentsValid = false;
                }
            }

            Arguments[1] = values;

            // In case one or more of the arguments are invalid, we don't execute the
            // callback. However, we must still send acknowledgment that the call has
            // finished. In this case we must also pass a default value for the result. 
            // This value will be ignored by the API and not passed back to JS.
            Invoker.ExecuteAndSendResult(Binder, Callback, Arguments, id, argumentsValid, false);
        }
    }
}
