/*
 * Wraps a native UI system object that this class only builds from native pointers. It exposes
 * update, shutdown and view creation. Native exceptions raised while creating a view are rethrown
 * in managed code.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

public class UISystem : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal UISystem(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(UISystem obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UISystem()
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
          LansaNix_NativePINVOKE.delete_UISystem(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Returns the native result unchanged.
  /// </summary>
  public virtual bool Uninitialize() {
    bool ret = LansaNix_NativePINVOKE.UISystem_Uninitialize(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each call goes straight to native code; nothing is queued on the managed side.
  /// </summary>
  public virtual void Update() {
    LansaNix_NativePINVOKE.UISystem_Update(swigCPtr);
  }

  public virtual void CreateView(ViewInfo info, string path, ViewListenerBase listener) {
    // A null info or listener is passed as a zero pointer through getCPtr.
    LansaNix_NativePINVOKE.UISystem_CreateView(swigCPtr, ViewInfo.getCPtr(info), path, ViewListenerBase.getCPtr(listener));
    // A native failure is stored as a pending exception during the call and rethrown here. Callers
    // therefore see it as a managed exception once native code returns.
    if (LansaNix_NativePINVOKE.SWIGPendingException.Pending) throw LansaNix_NativePINVOKE.SWIGPendingException.Retrieve();
  }

}

}
