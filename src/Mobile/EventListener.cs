/*
 * Lets managed subclasses receive native events. The constructor creates a native listener,
 * records this object in a static table keyed by its native pointer, and hands native code three
 * static callbacks. When an event fires, native code passes that pointer back. The static callback
 * looks up the instance and calls its virtual method, which a subclass overrides. Dispose
 * unregisters the handle, deletes the native object if owned, and removes the table entry.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class EventListener : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal EventListener(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The order is needed. The director connection uses the native pointer already set by the
  /// chained constructor, and the table entry exists before native code receives any callback.
  /// </summary>
  public EventListener() : this(LansaNix_NativePINVOKE.new_EventListener(), true) {
    SwigDirectorConnect();
    UnmanagedReference.Register(swigCPtr);
  }

  internal static HandleRef getCPtr(EventListener obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~EventListener()
  {
    Dispose();
  }

  public virtual void Dispose()
  {
    // This runs outside the lock and before the handle is cleared, so the first call passes the
    // live pointer. A later call passes a zero handle.
    UnmanagedReference.Unregister(swigCPtr);
    lock(this)
    {
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn)
        {
          swigCMemOwn = false;
          LansaNix_NativePINVOKE.delete_EventListener(swigCPtr);
        }
        // Removing the entry drops the static reference to this instance. A callback arriving
        // afterwards with this pointer finds no entry, and the dictionary indexer throws
        // KeyNotFoundException.
        Instances.Remove(swigCPtr.Handle);
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The base handlers do nothing, so only overridden events have any effect.
  /// </summary>
  public virtual void SystemReady() {
  }

  public virtual void OnError(SystemError error) {
  }

  public virtual void OnSoftwareKeyboardVisibilityChanged(bool visible) {
  }

  private void SwigDirectorConnect() {
    // The delegates are kept in instance fields so they stay referenced as long as this listener
    // lives. Native code holds only their function pointers.
    Instances[swigCPtr.Handle] = this;
    swigDelegate0 = new SwigDelegate_SystemReady(SwigDirectorSystemReady);
    swigDelegate1 = new SwigDelegate_OnError(SwigDirectorOnError);
    swigDelegate2 = new SwigDelegate_OnSoftwareKeyboardVisibilityChanged(SwigDirectorOnSoftwareKeyboardVisibilityChanged);
    LansaNix_NativePINVOKE.EventListener_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2);
  }

  /// <summary>
  /// Finds the method with the given parameter types on the runtime type. It returns true only when
  /// the declaring type is a subclass, meaning the base implementation has been overridden.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, System.Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, methodTypes, null);
    bool hasDerivedMethod = (methodInfo.DeclaringType.IsSubclassOf(typeof(EventListener)));
    return hasDerivedMethod;
  }

  internal delegate void SwigDelegate_SystemReady(System.IntPtr id);
  internal delegate void SwigDelegate_OnError(System.IntPtr error, System.IntPtr id);
  internal delegate void SwigDelegate_OnSoftwareKeyboardVisibilityChanged(bool visible, System.IntPtr id);
  private SwigDelegate_SystemReady swigDelegate0;
  private SwigDelegate_OnError swigDelegate1;
  private SwigDelegate_OnSoftwareKeyboardVisibilityChanged swigDelegate2;

  /// <summary>
  /// These are static so native code can call them without a managed target. The id argument
  /// selects the instance from the table.
  /// </summary>
  [MonoPInvokeCallback(typeof(SwigDelegate_SystemReady))]
  private static void SwigDirectorSystemReady(System.IntPtr id) {
    Instances[id].SystemReady();
  }
  [MonoPInvokeCallback(typeof(SwigDelegate_OnError))]
  private static void SwigDirectorOnError(System.IntPtr error, System.IntPtr id) {
    // The error wrapper does not own the native record, so disposing it leaves that record alone.
    Instances[id].OnError(new SystemError(error, false));
  }
  [MonoPInvokeCallback(typeof(SwigDelegate_OnSoftwareKeyboardVisibilityChanged))]
  private static void SwigDirectorOnSoftwareKeyboardVisibilityChanged(bool visible, System.IntPtr id) {
    Instances[id].OnSoftwareKeyboardVisibilityChanged(visible);
  }
  /// <summary>
  /// Shared by all listeners, with one entry per connected native pointer.
  /// </summary>
  private static Dictionary<IntPtr,EventListener> Instances = new Dictionary<IntPtr,EventListener>();

  /// <summary>
  /// Parameter type lists matched by SwigDerivedClassHasMethod. The number in each name matches the
  /// delegate with the same number.
  /// </summary>
  private static System.Type[] swigMethodTypes0 = new System.Type[] {  };
  private static System.Type[] swigMethodTypes1 = new System.Type[] { typeof(LansaNix.Mobile.SystemError) };
  private static System.Type[] swigMethodTypes2 = new System.Type[] { typeof(bool) };
}

}
