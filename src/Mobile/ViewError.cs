/*
 * Exposes a native view error record as two properties that read and write native fields on every
 * access. The public constructor allocates and owns a new record. Wrappers built from a native
 * pointer own it only when constructed as owners.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

public class ViewError : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ViewError(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Converted to and from int at the boundary without a range check, so an unknown native code
  /// appears as an unnamed ViewErrorType value.
  /// </summary>
  public ViewErrorType ErrorCode {
    set {
      LansaNix_NativePINVOKE.ViewError_ErrorCode_set(swigCPtr, (int)value);
    } 
    get {
      ViewErrorType ret = (ViewErrorType)LansaNix_NativePINVOKE.ViewError_ErrorCode_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Each get marshals a new managed string from the native field.
  /// </summary>
  public string Error {
    set {
      LansaNix_NativePINVOKE.ViewError_Error_set(swigCPtr, value);
    } 
    get {
      string ret = LansaNix_NativePINVOKE.ViewError_Error_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The wrapper owns the new record, so Dispose or the finalizer deletes it.
  /// </summary>
  public ViewError() : this(LansaNix_NativePINVOKE.new_ViewError(), true) {
  }

  internal static HandleRef getCPtr(ViewError obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ViewError()
  {
    Dispose();
  }

  public virtual void Dispose()
  {
    lock(this)
    {
      // A repeated Dispose finds a zero handle and skips the native delete.
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn)
        {
          swigCMemOwn = false;
          LansaNix_NativePINVOKE.delete_ViewError(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}

}
