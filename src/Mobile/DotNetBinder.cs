/*
 * Wraps a native binder object behind a handle. It forwards raw event and result payloads, and the
 * two callback registrations, straight to native entry points. It frees the native object on
 * disposal only when this wrapper was created as its owner.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

class DotNetBinder : IDisposable {
  /// <summary>
  /// Native code calls this with the binder id given at registration plus a frame id and an int
  /// flag for the main frame.
  /// </summary>
  public delegate void BindingsCallback(uint binderId, int frameId, int isMainFrame);

  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal DotNetBinder(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(DotNetBinder obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~DotNetBinder()
  {
    Dispose();
  }

  public virtual void Dispose()
  {
    // Dispose can run from an explicit call and again from the finalizer. Zeroing the handle makes
    // the second call skip the body. Clearing the ownership flag before the delete keeps the
    // native delete from running twice.
    lock(this)
    {
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn)
        {
          swigCMemOwn = false;
          LansaNix_NativePINVOKE.delete_DotNetBinder(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The payload and its size travel as separate arguments, so the caller keeps them consistent.
  /// </summary>
  public virtual void RawEvent(string name, uint arguments, uint size, byte[] data) {
    LansaNix_NativePINVOKE.DotNetBinder_RawEvent(swigCPtr, name, arguments, size, data);
  }

  public virtual void RawResult(uint size, byte[] data) {
    LansaNix_NativePINVOKE.DotNetBinder_RawResult(swigCPtr, size, data);
  }

  public virtual void SetBindingsReadyCallback(BindingsCallback callback, uint binderId) {
    LansaNix_NativePINVOKE.DotNetBinder_SetBindingsReadyCallback(swigCPtr, callback, binderId);
  }

  public virtual void SetBindingsReleasedCallback(BindingsCallback callback, uint binderId) {
    LansaNix_NativePINVOKE.DotNetBinder_SetBindingsReleasedCallback(swigCPtr, callback, binderId);
  }
}

}
