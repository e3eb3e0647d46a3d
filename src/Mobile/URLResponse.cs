/*
 * Wraps a native object through which an intercepted URL request is answered. There are three
 * outcomes: allow, deny, or redirect to another URL. Each method forwards to native code at once,
 * and the wrapper does not check whether an answer was already given.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

public class URLResponse : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal URLResponse(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(URLResponse obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~URLResponse()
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
          LansaNix_NativePINVOKE.delete_URLResponse(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void AllowRequest() {
    LansaNix_NativePINVOKE.URLResponse_AllowRequest(swigCPtr);
  }

  public virtual void DenyRequest() {
    LansaNix_NativePINVOKE.URLResponse_DenyRequest(swigCPtr);
  }

  /// <summary>
  /// newURL is marshalled as a native string, and a null string is passed as a null pointer.
  /// </summary>
  public virtual void RedirectRequest(string newURL) {
    LansaNix_NativePINVOKE.URLResponse_RedirectRequest(swigCPtr, newURL);
  }

}

}
