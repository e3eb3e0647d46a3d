/*
 * Lets managed code serve file reads that native code requests. Constructing a handler creates its
 * native peer, records the instance in a static table under the native pointer, and connects one
 * static callback. Native read requests come back through that callback with the pointer, which
 * selects the instance. That instance's ReadFile override answers through the given
 * ResourceResponse. Dispose reverses the registration and deletes an owned native peer.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class FileHandler : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal FileHandler(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The chained constructor sets the native pointer first, and both the table entry and the
  /// registration depend on it.
  /// </summary>
  public FileHandler() : this(LansaNix_NativePINVOKE.new_FileHandler(), true) {
    SwigDirectorConnect();
    UnmanagedReference.Register(swigCPtr);
  }

  internal static HandleRef getCPtr(FileHandler obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FileHandler()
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
          LansaNix_NativePINVOKE.delete_FileHandler(swigCPtr);
        }
        // After removal, a read request carrying this pointer throws KeyNotFoundException in the
        // callback lookup.
        Instances.Remove(swigCPtr.Handle);
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The base does nothing with the response. An override answers by filling a buffer from
  /// GetBuffer and then calling SignalSuccess or SignalFailure.
  /// </summary>
  public virtual void ReadFile(string url, ResourceResponse response) {
  }

  private void SwigDirectorConnect() {
    Instances[swigCPtr.Handle] = this;
    swigDelegate0 = new SwigDelegate_ReadFile(SwigDirectorReadFile);
    // Keeping the delegate in a field ties its lifetime to this handler while native code holds
    // its function pointer.
    LansaNix_NativePINVOKE.FileHandler_director_connect(swigCPtr, swigDelegate0);
  }

  private bool SwigDerivedClassHasMethod(string methodName, System.Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, methodTypes, null);
    bool hasDerivedMethod = (methodInfo.DeclaringType.IsSubclassOf(typeof(FileHandler)));
    return hasDerivedMethod;
  }

  internal delegate void SwigDelegate_ReadFile(string url, System.IntPtr response, System.IntPtr id);
  private SwigDelegate_ReadFile swigDelegate0;

  [MonoPInvokeCallback(typeof(SwigDelegate_ReadFile))]
  private static void SwigDirectorReadFile(string url, System.IntPtr response, System.IntPtr id) {
    // A zero response pointer reaches ReadFile as null. Otherwise the wrapper is built without
    // ownership, so disposing it does not delete the native response.
    Instances[id].ReadFile(url, (response == IntPtr.Zero) ? null : new ResourceResponse(response, false));
  }
  private static Dictionary<IntPtr,FileHandler> Instances = new Dictionary<IntPtr,FileHandler>();

  /// <summary>
  /// The signature used to look up a ReadFile override through reflection.
  /// </summary>
  private static System.Type[] swigMethodTypes0 = new System.Type[] { typeof(string), typeof(LansaNix.Mobile.ResourceResponse) };
}

}
