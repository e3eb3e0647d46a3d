/*
 * Wraps a native view and adds a managed binder so that script calls and events can reach managed
 * delegates. Each wrapper creates its own binder. BindCall and RegisterForEvent register a
 * delegate with the binder and pass the returned thunk and id to native code, which uses that id
 * when calling back. Destroy has native code destroy the view and removes the binder's instance.
 * Dispose deletes an owned native object and disposes the binder. Most other methods forward
 * directly to native code.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

public class View : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  /// <summary>
  /// Set in the constructor and never reassigned, so it is not null for the life of the wrapper.
  /// </summary>
  internal Binding.Binder Binder;

  internal View(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
    // Two wrappers around the same native pointer each get a separate binder.
    Binder = new Binding.Binder(this);
  }

  internal static HandleRef getCPtr(View obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~View()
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
          LansaNix_NativePINVOKE.delete_View(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
        // Disposed only on the first call that still holds a live handle, so repeated Dispose
        // calls do not reach it again. It runs after the native view has been deleted.
        Binder.Dispose();
      }
      GC.SuppressFinalize(this);
    }
  }
    

  /// <summary>
  /// The binder issues an id for the handler. Native code is given the thunk together with that id
  /// so each call can be routed back to this handler.
  /// </summary>
  public void BindCall(string name, Delegate handler) {
    LansaNix.Binding.Binder.RegisterResult boundFunction = Binder.Register(name, handler);
    BindCallInternal(name, boundFunction.thunk, boundFunction.id);
  }

  /// <summary>
  /// This follows the same path as BindCall and differs only in the native entry point.
  /// </summary>
  public void RegisterForEvent(string name, Delegate handler) {
    LansaNix.Binding.Binder.RegisterResult boundEvent = Binder.Register(name, handler);
    RegisterForEventInternal(name, boundEvent.thunk, boundEvent.id);
  }

  /// <summary>
  /// This does not clear the handle or dispose the wrapper, so Dispose is still needed to release
  /// an owned native object.
  /// </summary>
  public virtual void Destroy() {
    LansaNix_NativePINVOKE.View_Destroy(swigCPtr);
    Binder.RemoveInstance();
  }

  public virtual int GetWidth() {
    int ret = LansaNix_NativePINVOKE.View_GetWidth(swigCPtr);
    return ret;
  }

  public virtual int GetHeight() {
    int ret = LansaNix_NativePINVOKE.View_GetHeight(swigCPtr);
    return ret;
  }

  public virtual void SetShow(bool show) {
    LansaNix_NativePINVOKE.View_SetShow(swigCPtr, show);
  }

  public virtual bool IsShowing() {
    bool ret = LansaNix_NativePINVOKE.View_IsShowing(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The coordinates are unsigned, so negative positions cannot be passed.
  /// </summary>
  public virtual void Move(uint x, uint y) {
    LansaNix_NativePINVOKE.View_Move(swigCPtr, x, y);
  }

  public virtual void Resize(uint width, uint height) {
    LansaNix_NativePINVOKE.View_Resize(swigCPtr, width, height);
  }

  public virtual bool IsTransparent() {
    bool ret = LansaNix_NativePINVOKE.View_IsTransparent(swigCPtr);
    return ret;
  }

  public virtual bool SupportsClickThrough() {
    bool ret = LansaNix_NativePINVOKE.View_SupportsClickThrough(swigCPtr);
    return ret;
  }

  public virtual void Load(string path) {
    LansaNix_NativePINVOKE.View_Load(swigCPtr, path);
  }

  public virtual void Reload(bool ignoreCache) {
    LansaNix_NativePINVOKE.View_Reload(swigCPtr, ignoreCache);
  }

  public virtual bool HasLoadedEverything() {
    bool ret = LansaNix_NativePINVOKE.View_HasLoadedEverything(swigCPtr);
    return ret;
  }

  public virtual string GetCurentViewPath() {
    string ret = LansaNix_NativePINVOKE.View_GetCurentViewPath(swigCPtr);
    return ret;
  }

  public virtual string GetLastRequestedPath() {
    string ret = LansaNix_NativePINVOKE.View_GetLastRequestedPath(swigCPtr);
    return ret;
  }

  public virtual string GetLastLoadedPath() {
    string ret = LansaNix_NativePINVOKE.View_GetLastLoadedPath(swigCPtr);
    return ret;
  }

  public virtual string GetLastFailedPath() {
    string ret = LansaNix_NativePINVOKE.View_GetLastFailedPath(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The caller supplies a native buffer of size bytes. The result is the native success flag.
  /// </summary>
  public virtual bool GetAsBitmap(IntPtr buffer, int size) {
    bool ret = LansaNix_NativePINVOKE.View_GetAsBitmap(swigCPtr, buffer, size);
    return ret;
  }

  public virtual uint GetId() {
    uint ret = LansaNix_NativePINVOKE.View_GetId(swigCPtr);
    return ret;
  }

  public virtual void ExecuteScript(string script) {
    LansaNix_NativePINVOKE.View_ExecuteScript(swigCPtr, script);
  }

  public virtual void InterceptURLRequests(bool intercept) {
    LansaNix_NativePINVOKE.View_InterceptURLRequests(swigCPtr, intercept);
  }

  /// <summary>
  /// The enum crosses the boundary as an int.
  /// </summary>
  public virtual void SetScriptError(ScriptCallErrorType error, string message) {
    LansaNix_NativePINVOKE.View_SetScriptError(swigCPtr, (int)error, message);
  }

  public virtual void GoBack() {
    LansaNix_NativePINVOKE.View_GoBack(swigCPtr);
  }

  public virtual void GoForward() {
    LansaNix_NativePINVOKE.View_GoForward(swigCPtr);
  }

  public virtual void SetInputState(ViewInputState state) {
    LansaNix_NativePINVOKE.View_SetInputState(swigCPtr, (int)state);
  }

  public virtual ViewInputState GetInputState() {
    ViewInputState ret = (ViewInputState)LansaNix_NativePINVOKE.View_GetInputState(swigCPtr);
    return ret;
  }

  public virtual void TriggerEvent(string name) {
    LansaNix_NativePINVOKE.View_TriggerEvent(swigCPtr, name);
  }

  /// <summary>
  /// Private, so it is reached only through BindCall, which supplies a binder-issued id.
  /// </summary>
  private void BindCallInternal(string name, LansaNix.Binding.ManagedCallbackAOT handler, int id) {
    LansaNix_NativePINVOKE.View_BindCallInternal(swigCPtr, name, handler, id);
  }

  private void RegisterForEventInternal(string name, LansaNix.Binding.ManagedCallbackAOT handler, int id) {
    LansaNix_NativePINVOKE.View_RegisterForEventInternal(swigCPtr, name, handler, id);
  }

  /// <summary>
  /// Returns null when native code returns a zero pointer. Otherwise the wrapper is non-owning, so
  /// disposing it leaves the native binder in place.
  /// </summary>
  internal DotNetBinder GetBinder() {
    IntPtr cPtr = LansaNix_NativePINVOKE.View_GetBinder(swigCPtr);
    DotNetBinder ret = (cPtr == IntPtr.Zero) ? null : new DotNetBinder(cPtr, false);
    return ret;
  }

  /// <summary>
  /// state and character are passed to native code as plain ints, with no conversion.
  /// </summary>
  public void DispatchKeyEventInternal(int state, int character) {
    LansaNix_NativePINVOKE.View_DispatchKeyEventInternal(swigCPtr, state, character);
  }

}

}
