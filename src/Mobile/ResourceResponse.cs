/*
 * Wraps a native response object that a file read is answered through. The handler asks for a
 * native buffer of a given size, writes into it, and then signals success or failure. Wrappers
 * built inside callbacks do not own the native object.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

public class ResourceResponse : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ResourceResponse(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ResourceResponse obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ResourceResponse()
  {
    Dispose();
  }

  public virtual void Dispose()
  {
    lock(this)
    {
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn)
        {
          swigCMemOwn = false;
          LansaNix_NativePINVOKE.delete_ResourceResponse(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Returns a raw native address that this wrapper does not track. Managed code copies at most
  /// size bytes into it, for example with Marshal.Copy.
  /// </summary>
  public virtual IntPtr GetBuffer(uint size) {
    IntPtr cPtr = LansaNix_NativePINVOKE.ResourceResponse_GetBuffer(swigCPtr, size);
    return cPtr;
  }

  /// <summary>
  /// Call this after the buffer has been filled, or call SignalFailure instead.
  /// </summary>
  public virtual void SignalSuccess() {
    LansaNix_NativePINVOKE.ResourceResponse_SignalSuccess(swigCPtr);
  }

  public virtual void SignalFailure() {
    LansaNix_NativePINVOKE.ResourceResponse_SignalFailure(swigCPtr);
  }
}

}
