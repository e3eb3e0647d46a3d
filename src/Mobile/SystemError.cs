/*
 * Exposes the fields of a native error record as properties. Their getters and setters read and
 * write the native record on each access, so nothing is cached in managed memory. The public
 * constructor allocates and owns a new record. Wrappers built from a pointer own it only if told
 * to, and the listener callback builds them as non-owning.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

public class SystemError : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SystemError(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The enum crosses as an int without a range check, so an unknown native value comes back as an
  /// unnamed SystemErrorType value.
  /// </summary>
  public SystemErrorType ErrorCode {
    set {
      LansaNix_NativePINVOKE.SystemError_ErrorCode_set(swigCPtr, (int)value);
    } 
    get {
      SystemErrorType ret = (SystemErrorType)LansaNix_NativePINVOKE.SystemError_ErrorCode_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Each get marshals a new managed string from the native field.
  /// </summary>
  public string Error {
    set {
      LansaNix_NativePINVOKE.SystemError_Error_set(swigCPtr, value);
    } 
    get {
      string ret = LansaNix_NativePINVOKE.SystemError_Error_get(swigCPtr);
      return ret;
    } 
  }

  public int OSError {
    set {
      LansaNix_NativePINVOKE.SystemError_OSError_set(swigCPtr, value);
    } 
    get {
      int ret = LansaNix_NativePINVOKE.SystemError_OSError_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The wrapper owns the new record, so Dispose or the finalizer deletes it.
  /// </summary>
  public SystemError() : this(LansaNix_NativePINVOKE.new_SystemError(), true) {
  }

  internal static HandleRef getCPtr(SystemError obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SystemError()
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
          LansaNix_NativePINVOKE.delete_SystemError(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}

}
