using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LansaNix.Mobile;

namespace LansaNix.Binding
{
    /// <summary>
    /// The delegate the engine calls for a bound call or a subscribed event: the registration id,
    /// the argument blob and the id of the call, which the result must carry back.
    /// </summary>
    delegate void ManagedCallbackAOT(int id, IntPtr data, double callId);

    /// <summary>
    /// Keeps the invokers of bound calls and events under the ids that the engine passes back, and
    /// sends their results and errors to the page.
    /// </summary>
    abstract class Binder
    {
        internal struct RegisterResult
        {
            internal ManagedCallbackAOT thunk;
            internal int id;
        }

        private static Dictionary<int, GenericInvoker> Invokers = new Dictionary<int, GenericInvoker>();
        private static int LastId;
        // One thunk serves every binding. It is kept in a static field so the GC never collects the
        // delegate while native code holds it.
        private static ManagedCallbackAOT Thunk = new ManagedCallbackAOT(Invoke);

        private List<int> Registered = new List<int>();

        /// <summary>
        /// Throws UnsupportedCallbackException when handler has another signature than
        /// (string, Value[]).
        /// </summary>
        internal RegisterResult Register(string name, Delegate handler)
        {
            GenericInvoker invoker = new GenericInvoker(this, handler);
            int id = ++LastId;
            Invokers[id] = invoker;
            Registered.Add(id);
            return new RegisterResult { thunk = Thunk, id = id };
        }

        /// <summary>
        /// Drops the invokers this binder registered, once the engine has freed their bindings.
        /// </summary>
        protected void RemoveInvokers()
        {
            foreach (int id in Registered)
            {
                Invokers.Remove(id);
            }
            Registered.Clear();
        }

        [MonoPInvokeCallback(typeof(ManagedCallbackAOT))]
        private static void Invoke(int id, IntPtr data, double callId)
        {
            GenericInvoker invoker;
            if (Invokers.TryGetValue(id, out invoker))
            {
                invoker.Invoke(data, callId);
            }
        }

        /// <summary>
        /// Copies the blob at data, whose first 8 bytes hold its whole size.
        /// </summary>
        internal Importer GetImporter(IntPtr data)
        {
            int size = (int)Marshal.ReadInt64(data);
            byte[] buffer = new byte[size];
            Marshal.Copy(data, buffer, 0, size);
            return new Importer(new BlobReader(buffer));
        }

        internal Exporter GetExporter()
        {
            return new Exporter();
        }

        internal void InvalidArgument(ScriptCallErrorType error, string message)
        {
            ScriptError(error, message);
        }

        /// <summary>
        /// Makes the page's pending call fail with message.
        /// </summary>
        internal abstract void ScriptError(ScriptCallErrorType error, string message);

        /// <summary>
        /// Sends the exported call id and result to the page.
        /// </summary>
        internal abstract void SendResult(Exporter exporter);
    }
}
