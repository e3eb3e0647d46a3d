/*
 * Bridges a native view listener to managed code. The public constructor creates the native
 * object, records this instance in a static table keyed by its native pointer and hands native
 * code one delegate per callback. Each static trampoline receives that pointer as its last
 * argument, looks the instance up, turns raw pointers into managed wrappers or arrays, and calls
 * the matching virtual method, which does nothing unless a subclass overrides it. Dispose
 * unregisters the pointer, deletes the native object when this wrapper owns it, and drops the
 * table entry.
 */
using System;
using System.Runtime.InteropServices;

namespace LansaNix.Mobile
{

public class ViewListenerBase : IDisposable {
  /// <summary>
  /// Native pointer paired with this object so the object stays reachable for the length of an
  /// interop call; Dispose replaces it with a zero handle.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; cleared before the delete so a repeated
  /// Dispose never deletes twice.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer without connecting callbacks or adding it to the instance
  /// table; cMemoryOwn decides whether Dispose deletes it.
  /// </summary>
  internal ViewListenerBase(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Creates an owned native listener, then connects callbacks, which also records this instance
  /// under its handle, and only then registers the handle with UnmanagedReference.
  /// </summary>
  public ViewListenerBase() : this(LansaNix_NativePINVOKE.new_ViewListenerBase(), true) {
    SwigDirectorConnect();
    UnmanagedReference.Register(swigCPtr);
  }

  /// <summary>
  /// For null, returns a handle with a zero pointer instead of throwing.
  /// </summary>
  internal static HandleRef getCPtr(ViewListenerBase obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Finalizer path: runs the same Dispose, which also suppresses any further finalization.
  /// </summary>
  ~ViewListenerBase() {
    Dispose();
  }

  /// <summary>
  /// Unregister runs on every call, before the lock; the native delete and table removal run only
  /// while the handle is nonzero, so calls after the first do no native work.
  /// </summary>
  public virtual void Dispose() {
    UnmanagedReference.Unregister(swigCPtr);
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LansaNix_NativePINVOKE.delete_ViewListenerBase(swigCPtr);
        }
        // After removal, a trampoline call carrying this handle would fail the dictionary lookup
        // with KeyNotFoundException.
        Instances.Remove(swigCPtr.Handle);
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Values count from zero in declaration order; OnJavaScriptMessage receives the kind as a plain
  /// int, not as this enum.
  /// </summary>
  public enum JavaScriptMessageType {
    JSMT_Alert,
    JSMT_Confirm,
    JSMT_Prompt
  }

  /// <summary>
  /// OnNewTouchEvent likewise receives phase as a plain int, so 0 corresponds to TEP_Began and 4 to
  /// TEP_Canceled.
  /// </summary>
  public enum TouchEventPhase {
    TEP_Began,
    TEP_Moved,
    TEP_Stationary,
    TEP_Ended,
    TEP_Canceled
  }
    
  /// <summary>
  /// Reads a native header list: a pointer to an array of string pointers, followed by an int32
  /// count at offset IntPtr.Size. The array alternates field and content pointers, so with 8-byte
  /// pointers header 1 has its field at byte 16 and its content at byte 24.
  /// </summary>
  internal static HTTPHeader[] GetHeaders(IntPtr native)
  {
    IntPtr nativeAddress = System.Runtime.InteropServices.Marshal.ReadIntPtr(native);
    int nativeCount = System.Runtime.InteropServices.Marshal.ReadInt32(native, IntPtr.Size);
    // A null array or a zero count yields null rather than an empty array, so overrides of
    // OnFinishLoad must handle null.
    if (nativeAddress == IntPtr.Zero || nativeCount == 0) {
      return null;
    }
    HTTPHeader[] headers = new HTTPHeader[nativeCount];
    for (int i = 0; i < nativeCount; ++i) {
      // Strings are read as ANSI; entry i uses slots 2i and 2i+1 of the pointer array.
      headers[i].Field = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(nativeAddress, i * 2 * IntPtr.Size));
      headers[i].Content = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(nativeAddress, (i * 2 + 1) * IntPtr.Size));
    }
    return headers;
  }

  /// <summary>
  /// SwigDirectorOnScriptMessage casts the native int straight to this enum, so level 0 arrives as
  /// ML_TIP and 3 as ML_ERROR; the order here must match the native numbering.
  /// </summary>
  public enum MessageLevel {
    ML_TIP,
    ML_INFO,
    ML_WARNING,
    ML_ERROR
  }
    
  /// <summary>
  /// Default hooks do nothing; a subclass overrides only the events it handles.
  /// </summary>
  public virtual void Release() {}

  public virtual void OnViewCreated(View view) {}

  public virtual void OnFinishLoad(int frameId, string validatedPath, bool isMainFrame, int statusCode, HTTPHeader[] headers) {}
  public virtual void OnFailLoad(int frameId, string validatedPath, bool isMainFrame, string error) {}

  public virtual void OnURLRequest(string url, URLResponse response) {}

  public virtual void OnReadyForBindings(int frameId, string path, bool isMainFrame) {}
  public virtual void OnBindingsReleased(int frameId, string path, bool isMainFrame) {}
  public virtual void OnError(ViewError error) {}

  public virtual void OnScriptMessage(MessageLevel level, string message, string sourceId, int line) {}
  
  public virtual void OnCallback(string eventName, LansaNix.Mobile.Binding.CallbackArguments arguments) {}
  public virtual void OnJavaScriptMessage(string message, string defaultPrompt, string frameUrl, int messageType) {}

  public virtual void OnNewTouchEvent(int fingerId, int phase, int x, int y) {}

  /// <summary>
  /// The native buffer pointer and size are passed through unchanged, with no copy made here.
  /// </summary>
  public virtual void OnBitmapReady(System.IntPtr buffer, int size) {}

  /// <summary>
  /// Maps each connected native handle to its managed listener; it is static so the static
  /// trampolines can reach the right instance.
  /// </summary>
  private static System.Collections.Generic.Dictionary<IntPtr, ViewListenerBase> Instances = new System.Collections.Generic.Dictionary<IntPtr, ViewListenerBase>();

  /// <summary>
  /// Shapes native code calls through; each one carries the instance handle as a final id argument.
  /// </summary>
  internal delegate void SwigDelegate_Release(IntPtr id);
  internal delegate void SwigDelegate_OnViewCreated(IntPtr view, IntPtr id);
  internal delegate void SwigDelegate_OnFinishLoad(int frameId, string validatedPath, bool isMainFrame, int statusCode, IntPtr headers, IntPtr id);
  internal delegate void SwigDelegate_OnFailLoad(int frameId, string validatedPath, bool isMainFrame, string error, IntPtr id);
  internal delegate void SwigDelegate_OnURLRequest(string url, IntPtr response, IntPtr id);
  internal delegate void SwigDelegate_OnReadyForBindings(int frameId, string path, bool isMainFrame, IntPtr id);
  internal delegate void SwigDelegate_OnBindingsReleased(int frameId, string path, bool isMainFrame, IntPtr id);
  internal delegate void SwigDelegate_OnError(IntPtr error, IntPtr id);
  internal delegate void SwigDelegate_OnScriptMessage(int level, string message, string sourceId, int line, IntPtr id);
  internal delegate void SwigDelegate_OnCallback(string eventName, IntPtr arguments, IntPtr id);
  internal delegate void SwigDelegate_OnJavaScriptMessage(string message, string defaultPrompt, string frameUrl, int messageType, IntPtr id);
  internal delegate void SwigDelegate_OnNewTouchEvent(int fingerId, int phase, int x, int y, IntPtr id);
  internal delegate void SwigDelegate_OnBitmapReady(IntPtr buffer, int size, IntPtr id);

  /// <summary>
  /// Kept as fields so the delegates stay alive while native code holds their function pointers; a
  /// collected delegate would leave native code calling a freed thunk.
  /// </summary>
  SwigDelegate_Release swigDelegate0;
  SwigDelegate_OnViewCreated swigDelegate1;
  SwigDelegate_OnFinishLoad swigDelegate2;
  SwigDelegate_OnFailLoad swigDelegate3;
  SwigDelegate_OnURLRequest swigDelegate4;
  SwigDelegate_OnReadyForBindings swigDelegate5;
  SwigDelegate_OnBindingsReleased swigDelegate6;
  SwigDelegate_OnError swigDelegate7;
  SwigDelegate_OnScriptMessage swigDelegate8;
  SwigDelegate_OnCallback swigDelegate9;
  SwigDelegate_OnJavaScriptMessage swigDelegate10;
  SwigDelegate_OnNewTouchEvent swigDelegate11;
  SwigDelegate_OnBitmapReady swigDelegate12;

  /// <summary>
  /// Records this instance before handing out delegates, then passes all thirteen in a fixed slot
  /// order, so adding a callback means changing the delegate types, these fields and this argument
  /// list together.
  /// </summary>
  private void SwigDirectorConnect() {
    Instances[swigCPtr.Handle] = this;
    swigDelegate0 = new SwigDelegate_Release(SwigDirectorRelease);
    swigDelegate1 = new SwigDelegate_OnViewCreated(SwigDirectorOnViewCreated);
    swigDelegate2 = new SwigDelegate_OnFinishLoad(SwigDirectorOnFinishLoad);
    swigDelegate3 = new SwigDelegate_OnFailLoad(SwigDirectorOnFailLoad);
    swigDelegate4 = new SwigDelegate_OnURLRequest(SwigDirectorOnURLRequest);
    swigDelegate5 = new SwigDelegate_OnReadyForBindings(SwigDirectorOnReadyForBindings);
    swigDelegate6 = new SwigDelegate_OnBindingsReleased(SwigDirectorOnBindingsReleased);
    swigDelegate7 = new SwigDelegate_OnError(SwigDirectorOnError);
    swigDelegate8 = new SwigDelegate_OnScriptMessage(SwigDirectorOnScriptMessage);
    swigDelegate9 = new SwigDelegate_OnCallback(SwigDirectorOnCallback);
    swigDelegate10 = new SwigDelegate_OnJavaScriptMessage(SwigDirectorOnJavaScriptMessage);
    swigDelegate11 = new SwigDelegate_OnNewTouchEvent(SwigDirectorOnNewTouchEvent);
    swigDelegate12 = new SwigDelegate_OnBitmapReady(SwigDirectorOnBitmapReady);
    LansaNix_NativePINVOKE.ViewListenerBase_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3, swigDelegate4, swigDelegate5, swigDelegate6, swigDelegate7, swigDelegate8, swigDelegate9, swigDelegate10, swigDelegate11, swigDelegate12);
  }

  /// <summary>
  /// Finds the instance method with exactly these parameter types on the runtime type and reports
  /// whether a subclass declared it, that is, whether the hook is overridden.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(ViewListenerBase));
    return hasDerivedMethod;
  }

  /// <summary>
  /// Parameter type lists for SwigDerivedClassHasMethod, numbered like the delegates, one per
  /// virtual hook.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[]{  };
  private static Type[] swigMethodTypes1 = new Type[]{ typeof(View) };
  private static Type[] swigMethodTypes2 = new Type[]{ typeof(int), typeof(string), typeof(bool), typeof(int), typeof(HTTPHeader[]) };
  private static Type[] swigMethodTypes3 = new Type[]{ typeof(int), typeof(string), typeof(bool), typeof(string) };
  private static Type[] swigMethodTypes4 = new Type[]{ typeof(string), typeof(URLResponse) };
  private static Type[] swigMethodTypes5 = new Type[]{ typeof(int), typeof(string), typeof(bool) };
  private static Type[] swigMethodTypes6 = new Type[]{ typeof(int), typeof(string), typeof(bool) };
  private static Type[] swigMethodTypes7 = new Type[]{ typeof(ViewError) };
  private static Type[] swigMethodTypes8 = new Type[]{ typeof(MessageLevel), typeof(string), typeof(string), typeof(int) };
  private static Type[] swigMethodTypes9 = new Type[]{ typeof(string), typeof(LansaNix.Mobile.Binding.CallbackArguments) };
  private static Type[] swigMethodTypes10 = new Type[]{ typeof(string), typeof(string), typeof(string), typeof(int) };
  private static Type[] swigMethodTypes11 = new Type[]{ typeof(int), typeof(int), typeof(int), typeof(int) };
  private static Type[] swigMethodTypes12 = new Type[]{ typeof(IntPtr), typeof(int) };

  /// <summary>
  /// Marked for Mono so this static method can be called from native code; the id argument picks
  /// the instance from the table.
  /// </summary>
  [MonoPInvokeCallback(typeof(SwigDelegate_Release))]
  private static void SwigDirectorRelease(IntPtr id) {
    Instances[id].Release();
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnViewCreated))]
  private static void SwigDirectorOnViewCreated(IntPtr view, IntPtr id) {
    // A null native view is passed on as null; otherwise it is wrapped in a new View for the
    // override.
    Instances[id].OnViewCreated((view == IntPtr.Zero ? null : new View(view, false)));
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnFinishLoad))]
  private static void SwigDirectorOnFinishLoad(int frameId, string validatedPath, bool isMainFrame, int statusCode, IntPtr headers, IntPtr id) {
    // Headers are decoded before the override runs; a null or empty native list arrives as null.
    Instances[id].OnFinishLoad(frameId, validatedPath, isMainFrame, statusCode, GetHeaders(headers));
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnFailLoad))]
  private static void SwigDirectorOnFailLoad(int frameId, string validatedPath, bool isMainFrame, string error, IntPtr id) {
    Instances[id].OnFailLoad(frameId, validatedPath, isMainFrame, error);
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnURLRequest))]
  private static void SwigDirectorOnURLRequest(string url, IntPtr response, IntPtr id) {
    // A null native response is passed on as null; otherwise it is wrapped in a new URLResponse.
    Instances[id].OnURLRequest(url, (response == IntPtr.Zero ? null : new URLResponse(response, false)));
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnReadyForBindings))]
  private static void SwigDirectorOnReadyForBindings(int frameId, string path, bool isMainFrame, IntPtr id) {
    Instances[id].OnReadyForBindings(frameId, path, isMainFrame);
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnBindingsReleased))]
  private static void SwigDirectorOnBindingsReleased(int frameId, string path, bool isMainFrame, IntPtr id) {
    Instances[id].OnBindingsReleased(frameId, path, isMainFrame);
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnError))]
  private static void SwigDirectorOnError(IntPtr error, IntPtr id) {
    Instances[id].OnError((new ViewError(error, false)));
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnScriptMessage))]
  private static void SwigDirectorOnScriptMessage(int level, string message, string sourceId, int line, IntPtr id) {
    // Plain cast with no range check: the native level is used as the enum value as it stands.
    Instances[id].OnScriptMessage((MessageLevel)level, message, sourceId, line);
  }
    
  [MonoPInvokeCallback(typeof(SwigDelegate_OnCallback))]
  private static void SwigDirectorOnCallback(string eventName, IntPtr arguments, IntPtr id) {
    // The argument block is copied and decoded while CallbackArguments is built, before the
    // override runs.
    Instances[id].OnCallback(eventName, (new LansaNix.Mobile.Binding.CallbackArguments(arguments)));
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnJavaScriptMessage))]
  private static void SwigDirectorOnJavaScriptMessage(string message, string defaultPrompt, string frameUrl, int messageType, IntPtr id) {
    Instances[id].OnJavaScriptMessage(message, defaultPrompt, frameUrl, messageType);
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnNewTouchEvent))]
  private static void SwigDirectorOnNewTouchEvent(int fingerId, int phase, int x, int y, IntPtr id) {
    Instances[id].OnNewTouchEvent(fingerId, phase, x, y);
  }

  [MonoPInvokeCallback(typeof(SwigDelegate_OnBitmapReady))]
  private static void SwigDirectorOnBitmapReady(IntPtr buffer, int size, IntPtr id) {
    Instances[id].OnBitmapReady(buffer, size);
  }
}

}
