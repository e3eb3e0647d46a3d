using System;
using System.Collections.Generic;

namespace LansaNix.Mobile.Binding
{
    /// <summary>
    /// A view's binder. When the engine replaces or drops the main frame's script context, it
    /// frees the bindings, and the invokers registered for them are dropped too.
    /// </summary>
    class Binder : LansaNix.Binding.Binder, IDisposable
    {
        private static Dictionary<uint, Binder> Instances = new Dictionary<uint, Binder>();
        private static uint LastId;
        // Kept in a static field so the GC never collects the delegate while native code holds it.
        private static DotNetBinder.BindingsCallback BindingsChangedCallback = new DotNetBinder.BindingsCallback(BindingsChanged);

        private View View;
        private uint Id;
        private bool Removed;

        /// <summary>
        /// The view's native binder.
        /// </summary>
        internal DotNetBinder RawBinder;

        internal Binder(View view)
        {
            View = view;
            RawBinder = view.GetBinder();
            Id = ++LastId;
            Instances[Id] = this;
            RawBinder.SetBindingsReadyCallback(BindingsChangedCallback, Id);
            RawBinder.SetBindingsReleasedCallback(BindingsChangedCallback, Id);
        }

        /// <summary>
        /// The engine calls this before the view's listener, so bindings made in
        /// OnReadyForBindings are kept.
        /// </summary>
        [MonoPInvokeCallback(typeof(DotNetBinder.BindingsCallback))]
        private static void BindingsChanged(uint binderId, int frameId, int isMainFrame)
        {
            Binder binder;
            if (isMainFrame != 0 && Instances.TryGetValue(binderId, out binder))
            {
                binder.RemoveInvokers();
            }
        }

        /// <summary>
        /// Stops every callback from reaching this binder. Only the first call does anything, so a
        /// later Dispose from the view's finalizer leaves the static tables alone.
        /// </summary>
        internal void RemoveInstance()
        {
            if (Removed)
            {
                return;
            }
            Removed = true;
            Instances.Remove(Id);
            RemoveInvokers();
        }

        public void Dispose()
        {
            RemoveInstance();
            RawBinder.Dispose();
        }

        internal override void ScriptError(ScriptCallErrorType error, string message)
        {
            View.SetScriptError(error, message);
        }

        internal override void SendResult(LansaNix.Binding.Exporter exporter)
        {
            RawBinder.RawResult(exporter.GetBytesCount(), exporter.GetBytes());
        }
    }
}
