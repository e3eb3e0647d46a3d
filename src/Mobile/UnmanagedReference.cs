namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

/// <summary>
/// Keeps a director wrapper reachable while native code can call it, so the GC does not finalize
/// it under the engine.
/// </summary>
static class UnmanagedReference {
  private static Dictionary<IntPtr, object> References = new Dictionary<IntPtr, object>();

  internal static void Register(HandleRef handle) {
    lock (References) {
      References[handle.Handle] = handle.Wrapper;
    }
  }

  /// <summary>
  /// A handle that was never registered is ignored.
  /// </summary>
  internal static void Unregister(HandleRef handle) {
    lock (References) {
      References.Remove(handle.Handle);
    }
  }
}

}
