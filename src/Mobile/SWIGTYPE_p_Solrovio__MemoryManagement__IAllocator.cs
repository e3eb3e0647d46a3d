/*
 * Opaque holder for a native pointer of a type with no managed wrapper. It only carries the handle
 * so the pointer can be passed back into native calls, and it never frees it.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_Solrovio__MemoryManagement__IAllocator {
  private HandleRef swigCPtr;

  /// <summary>
  /// The second argument is ignored, so no ownership is recorded.
  /// </summary>
  internal SWIGTYPE_p_Solrovio__MemoryManagement__IAllocator(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Leaves a zero handle, which getCPtr passes on just as it would for a null object.
  /// </summary>
  protected SWIGTYPE_p_Solrovio__MemoryManagement__IAllocator() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_Solrovio__MemoryManagement__IAllocator obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
