/*
 * Routes native log output to managed code. Construction creates the native handler, stores the
 * instance in a static table under its native pointer, and connects two static callbacks. Native
 * code calls them with that pointer, and they dispatch to the WriteLog and Assert overrides of the
 * matching instance. Disposal unregisters the handle, deletes the native object when owned, and
 * removes the table entry.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class ILogHandler : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ILogHandler(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The native pointer must be set by the chained constructor before the table entry and the
  /// registration, which both key on it.
  /// </summary>
  public ILogHandler() : this(LansaNix_NativePINVOKE.new_ILogHandler(), true) {
    SwigDirectorConnect();
    UnmanagedReference.Register(swigCPtr);
  }

  internal static HandleRef getCPtr(ILogHandler obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ILogHandler()
  {
    Dispose();
  }

  public virtual void Dispose()
  {
    UnmanagedReference.Unregister(swigCPtr);
    lock(this)
    {
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn)
        {
          swigCMemOwn = false;
          LansaNix_NativePINVOKE.delete_ILogHandler(swigCPtr);
        }
        // Once removed, a log call still carrying this pointer throws KeyNotFoundException in the
        // lookup.
        Instances.Remove(swigCPtr.Handle);
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// length comes from native code alongside the already marshalled message string. The base
  /// implementation ignores all three arguments.
  /// </summary>
  public virtual void WriteLog(Severity severity, string message, uint length) {
  }

  /// <summary>
  /// The base implementation ignores the message, so an assertion has no effect unless overridden.
  /// </summary>
  public virtual void Assert(string message) {
  }

  private void SwigDirectorConnect() {
    // The table entry is added before native code receives the callbacks, so any callback can
    // already find this instance.
    Instances[swigCPtr.Handle] = this;
    swigDelegate0 = new SwigDelegate_WriteLog(SwigDirectorWriteLog);
    swigDelegate1 = new SwigDelegate_Assert(SwigDirectorAssert);
    LansaNix_NativePINVOKE.ILogHandler_director_connect(swigCPtr, swigDelegate0, swigDelegate1);
  }

  private bool SwigDerivedClassHasMethod(string methodName, System.Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, methodTypes, null);
    bool hasDerivedMethod = (methodInfo.DeclaringType.IsSubclassOf(typeof(ILogHandler)));
    return hasDerivedMethod;
  }

  /// <summary>
  /// Severity crosses the boundary as an int and is converted in the static callback.
  /// </summary>
  internal delegate void SwigDelegate_WriteLog(int severity, string message, uint length, System.IntPtr id);
  internal delegate void SwigDelegate_Assert(string message, System.IntPtr id);
  private SwigDelegate_WriteLog swigDelegate0;
  private SwigDelegate_Assert swigDelegate1;

  [MonoPInvokeCallback(typeof(SwigDelegate_WriteLog))]
  private static void SwigDirectorWriteLog(int severity, string message, uint length, System.IntPtr id) {
    // The cast has no range check, so an int outside the Severity members becomes an unnamed
    // Severity value rather than an error.
    Instances[id].WriteLog((Severity)severity, message, length);
  }
  [MonoPInvokeCallback(typeof(SwigDelegate_Assert))]
  private static void SwigDirectorAssert(string message, System.IntPtr id) {
    Instances[id].Assert(message);
  }
  private static Dictionary<IntPtr,ILogHandler> Instances = new Dictionary<IntPtr,ILogHandler>();

  /// <summary>
  /// The signatures used to look up WriteLog and Assert overrides through reflection.
  /// </summary>
  private static System.Type[] swigMethodTypes0 = new System.Type[] { typeof(LansaNix.Mobile.Severity), typeof(string), typeof(uint) };
  private static System.Type[] swigMethodTypes1 = new System.Type[] { typeof(string) };
}

}
