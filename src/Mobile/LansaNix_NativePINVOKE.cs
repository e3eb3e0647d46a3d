/*
 * Declares the raw entry points through which the wrapper classes reach the native engine, each a
 * static extern bound to the library named by SolrovioNativeDLL.Name. Native objects go in as
 * HandleRef and come back as IntPtr, which LansaNix_Native.InitializeUISystem and the binders wrap
 * again. The static constructor hands native code a callback that parks an ArgumentNullException
 * in the per-thread SWIGPendingException slot.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The native entry points of the engine, one per wrapper member. Strings cross as UTF-8, bools as
/// 4-byte ints and enums as ints.
/// </summary>
class LansaNix_NativePINVOKE {

  /// <summary>
  /// Holds an exception that native code raised during a call until the wrapper rethrows it.
  /// </summary>
  public class SWIGPendingException {
    /// <summary>
    /// ThreadStatic gives each thread its own slot, so an exception set on one thread is seen only
    /// by Pending and Retrieve on that same thread.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException = null;

    /// <summary>
    /// Reading Pending leaves the slot unchanged, so a caller can test it and then call Retrieve.
    /// </summary>
    public static bool Pending {
      get {
        return pendingException != null;
      }
    }

    /// <summary>
    /// Set overwrites the slot, so when two exceptions are set before a Retrieve, only the later
    /// one survives.
    /// </summary>
    public static void Set(Exception e) {
      pendingException = e;
    }

    /// <summary>
    /// Retrieve empties the slot, so each exception is returned once: after Set(e), the first
    /// Retrieve returns e and the next returns null.
    /// </summary>
    public static Exception Retrieve() {
      Exception e = pendingException;
      pendingException = null;
      return e;
    }
  }

  /// <summary>
  /// Native code invokes this with the message first and the parameter name second.
  /// </summary>
  public delegate void ExceptionArgumentDelegate(string message, string paramName);

  // Kept in a static field so the delegate outlives the native reference to it.
  static ExceptionArgumentDelegate argumentNullDelegate = new ExceptionArgumentDelegate(SetPendingArgumentNullException);

  /// <summary>
  /// Marks the method as a target native code may call under the ExceptionArgumentDelegate
  /// signature.
  /// </summary>
  [MonoPInvokeCallback(typeof(ExceptionArgumentDelegate))]
  static void SetPendingArgumentNullException(string message, string paramName) {
    // ArgumentNullException takes the parameter name first, so the two arguments are swapped here;
    // the native message becomes Message and the native name becomes ParamName.
    SWIGPendingException.Set(new ArgumentNullException(paramName, message));
  }

  // An explicit static constructor, so the callback is registered before the first native call.
  static LansaNix_NativePINVOKE() {
    // If this registration throws, for example because the library cannot be loaded, the type
    // initializer fails and every later use of the class throws TypeInitializationException.
    SWIGRegisterExceptionArgumentCallbacks_LansaNix_Native(argumentNullDelegate);
  }

  /// <summary>
  /// Every declaration keeps DllImport's defaults, so the method name doubles as the native entry
  /// point name; renaming a method changes which export is looked up.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void SWIGRegisterExceptionArgumentCallbacks_LansaNix_Native(ExceptionArgumentDelegate argumentNullDelegate);

  /// <summary>
  /// The new_ functions take no arguments and return a bare pointer, which a wrapper must take over
  /// before any HandleRef exists for it.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr new_SystemSettings();

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr new_SystemError();

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr new_ViewError();

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr new_ViewInfo();

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr new_EventListener();

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr new_ILogHandler();

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr new_FileHandler();

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr new_ViewListenerBase();

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr new_ViewListener();

  /// <summary>
  /// DotNetBinder, ResourceResponse, UISystem, URLResponse and View have a delete_ function but no
  /// new_ one here; their pointers reach C# from other calls, such as View_GetBinder and
  /// InitializeUISystem.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_DotNetBinder(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_EventListener(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_FileHandler(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_ILogHandler(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_ResourceResponse(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_SystemError(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_SystemSettings(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_UISystem(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_URLResponse(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_View(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_ViewError(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_ViewInfo(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_ViewListener(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void delete_ViewListenerBase(HandleRef jarg1);

  /// <summary>
  /// Each SystemSettings field has a _set and _get pair that takes the object's handle first; the
  /// two cache sizes are uint, so they range from 0 to 4294967295.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void SystemSettings_iOS_UseURLCache_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool SystemSettings_iOS_UseURLCache_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void SystemSettings_iOS_URLMemoryCacheSize_set(HandleRef jarg1, uint jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern uint SystemSettings_iOS_URLMemoryCacheSize_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void SystemSettings_iOS_URLDiskCacheSize_set(HandleRef jarg1, uint jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern uint SystemSettings_iOS_URLDiskCacheSize_get(HandleRef jarg1);

  /// <summary>
  /// SystemError and ViewError carry the same ErrorCode and Error pair; only SystemError adds
  /// OSError.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void SystemError_ErrorCode_set(HandleRef jarg1, int jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int SystemError_ErrorCode_get(HandleRef jarg1);

  /// <summary>
  /// The Error string is passed by value in both directions, so the getter returns a new managed
  /// string on each call.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void SystemError_Error_set(HandleRef jarg1, string jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern string SystemError_Error_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void SystemError_OSError_set(HandleRef jarg1, int jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int SystemError_OSError_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewError_ErrorCode_set(HandleRef jarg1, int jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int ViewError_ErrorCode_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewError_Error_set(HandleRef jarg1, string jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern string ViewError_Error_get(HandleRef jarg1);

  /// <summary>
  /// ViewInfo exposes fifteen fields as get and set pairs, from ShowImmediately down to
  /// EnableViewportMetaTag.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_ShowImmediately_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool ViewInfo_ShowImmediately_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_InitialInputState_set(HandleRef jarg1, int jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int ViewInfo_InitialInputState_get(HandleRef jarg1);

  /// <summary>
  /// Width, Height, X and Y are int here, while View_Move and View_Resize take uint.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_Width_set(HandleRef jarg1, int jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int ViewInfo_Width_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_Height_set(HandleRef jarg1, int jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int ViewInfo_Height_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_X_set(HandleRef jarg1, int jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int ViewInfo_X_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_Y_set(HandleRef jarg1, int jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int ViewInfo_Y_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_SupportClickThrough_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool ViewInfo_SupportClickThrough_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_IsTransparent_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool ViewInfo_IsTransparent_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_ScaleToFit_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool ViewInfo_ScaleToFit_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_EnableWebGLSupport_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool ViewInfo_EnableWebGLSupport_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_IsSurfaceView_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool ViewInfo_IsSurfaceView_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_ForceSoftwareRendering_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool ViewInfo_ForceSoftwareRendering_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_ResizeOnRotation_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool ViewInfo_ResizeOnRotation_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_IgnoreDisplayDensity_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool ViewInfo_IgnoreDisplayDensity_get(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewInfo_EnableViewportMetaTag_set(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool ViewInfo_EnableViewportMetaTag_get(HandleRef jarg1);

  /// <summary>
  /// The version comes first, then five handles in the order LansaNix_Native passes them: settings,
  /// listener, log handler, file handler and allocator. A zero result is turned into a null
  /// UISystem by that wrapper.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr InitializeUISystem(int jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, HandleRef jarg5, HandleRef jarg6);

  /// <summary>
  /// The bool result of Uninitialize is not checked by the example program.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool UISystem_Uninitialize(HandleRef jarg1);

  /// <summary>
  /// Update takes only the system's handle and returns nothing, so a caller can learn of progress
  /// only through listener callbacks such as SystemReady.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void UISystem_Update(HandleRef jarg1);

  /// <summary>
  /// CreateView returns nothing, so the new View reaches C# only through a listener callback; the
  /// example program picks it up in its ViewCreated handler.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void UISystem_CreateView(HandleRef jarg1, HandleRef jarg2, string jarg3, HandleRef jarg4);

  /// <summary>
  /// The director_connect functions take one delegate per overridable member: three for
  /// EventListener, two for ILogHandler and one for FileHandler.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void EventListener_director_connect(HandleRef jarg1, EventListener.SwigDelegate_SystemReady delegate0, EventListener.SwigDelegate_OnError delegate1, EventListener.SwigDelegate_OnSoftwareKeyboardVisibilityChanged delegate2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ILogHandler_director_connect(HandleRef jarg1, ILogHandler.SwigDelegate_WriteLog delegate0, ILogHandler.SwigDelegate_Assert delegate1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void FileHandler_director_connect(HandleRef jarg1, FileHandler.SwigDelegate_ReadFile delegate0);

  /// <summary>
  /// ViewListenerBase takes thirteen delegates, delegate0 to delegate12, from Release to
  /// OnBitmapReady. The argument order must match the order native code expects.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewListenerBase_director_connect(HandleRef jarg1, ViewListenerBase.SwigDelegate_Release delegate0, ViewListenerBase.SwigDelegate_OnViewCreated delegate1, ViewListenerBase.SwigDelegate_OnFinishLoad delegate2, ViewListenerBase.SwigDelegate_OnFailLoad delegate3, ViewListenerBase.SwigDelegate_OnURLRequest delegate4, ViewListenerBase.SwigDelegate_OnReadyForBindings delegate5, ViewListenerBase.SwigDelegate_OnBindingsReleased delegate6, ViewListenerBase.SwigDelegate_OnError delegate7, ViewListenerBase.SwigDelegate_OnScriptMessage delegate8, ViewListenerBase.SwigDelegate_OnCallback delegate9, ViewListenerBase.SwigDelegate_OnJavaScriptMessage delegate10, ViewListenerBase.SwigDelegate_OnNewTouchEvent delegate11, ViewListenerBase.SwigDelegate_OnBitmapReady delegate12);

  /// <summary>
  /// ViewListener passes the same thirteen slots, each typed with ViewListener's own delegate
  /// types.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ViewListener_director_connect(HandleRef jarg1, ViewListener.SwigDelegate_Release delegate0, ViewListener.SwigDelegate_OnViewCreated delegate1, ViewListener.SwigDelegate_OnFinishLoad delegate2, ViewListener.SwigDelegate_OnFailLoad delegate3, ViewListener.SwigDelegate_OnURLRequest delegate4, ViewListener.SwigDelegate_OnReadyForBindings delegate5, ViewListener.SwigDelegate_OnBindingsReleased delegate6, ViewListener.SwigDelegate_OnError delegate7, ViewListener.SwigDelegate_OnScriptMessage delegate8, ViewListener.SwigDelegate_OnCallback delegate9, ViewListener.SwigDelegate_OnJavaScriptMessage delegate10, ViewListener.SwigDelegate_OnNewTouchEvent delegate11, ViewListener.SwigDelegate_OnBitmapReady delegate12);

  /// <summary>
  /// The pointer goes in and out bare, with no HandleRef, so nothing in this call keeps any wrapper
  /// alive.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr ViewListener_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// Files.ReadFile asks for exactly the file's byte count and copies that many bytes into the
  /// returned pointer, so the buffer must hold at least the requested size.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr ResourceResponse_GetBuffer(HandleRef jarg1, uint jarg2);

  /// <summary>
  /// Files.ReadFile ends each request with exactly one signal: SignalFailure when the file is
  /// missing, otherwise SignalSuccess after the copy.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ResourceResponse_SignalSuccess(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void ResourceResponse_SignalFailure(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void URLResponse_AllowRequest(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void URLResponse_DenyRequest(HandleRef jarg1);

  /// <summary>
  /// Of the three URLResponse replies, only RedirectRequest carries a value, the target as a
  /// string.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void URLResponse_RedirectRequest(HandleRef jarg1, string jarg2);

  /// <summary>
  /// RawEvent takes a name, two uints and a byte array. It is the only entry point here besides
  /// RawResult that carries a serialized blob.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void DotNetBinder_RawEvent(HandleRef jarg1, string jarg2, uint jarg3, uint jarg4, byte[] jarg5);

  /// <summary>
  /// Binder.SendResult passes the exporter's byte count and its byte array. Both come from the same
  /// MemoryStream, so the count always equals the array's length.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void DotNetBinder_RawResult(HandleRef jarg1, uint jarg2, byte[] jarg3);

  /// <summary>
  /// The ready and released callbacks have the same shape. The view Binder passes both the same
  /// static callback and its own instance id, which BindingsChanged later looks up in Instances.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void DotNetBinder_SetBindingsReadyCallback(HandleRef jarg1, DotNetBinder.BindingsCallback jarg2, uint jarg3);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void DotNetBinder_SetBindingsReleasedCallback(HandleRef jarg1, DotNetBinder.BindingsCallback jarg2, uint jarg3);

  /// <summary>
  /// Destroy acts on the view through its handle, separately from delete_View; the example program
  /// calls Destroy before Uninitialize.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_Destroy(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int View_GetWidth(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int View_GetHeight(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_SetShow(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool View_IsShowing(HandleRef jarg1);

  /// <summary>
  /// Move and Resize take two uints each, where ViewInfo's position and size fields are int.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_Move(HandleRef jarg1, uint jarg2, uint jarg3);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_Resize(HandleRef jarg1, uint jarg2, uint jarg3);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool View_IsTransparent(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool View_SupportsClickThrough(HandleRef jarg1);

  /// <summary>
  /// Load takes the path as a string, and Reload takes a single bool.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_Load(HandleRef jarg1, string jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_Reload(HandleRef jarg1, bool jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool View_HasLoadedEverything(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern string View_GetCurentViewPath(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern string View_GetLastRequestedPath(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern string View_GetLastLoadedPath(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern string View_GetLastFailedPath(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern bool View_GetAsBitmap(HandleRef jarg1, IntPtr jarg2, int jarg3);

  /// <summary>
  /// The view's id comes back as a uint.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern uint View_GetId(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_ExecuteScript(HandleRef jarg1, string jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_InterceptURLRequests(HandleRef jarg1, bool jarg2);

  /// <summary>
  /// SetScriptError takes the error kind as an int plus a message, the two values
  /// Binder.ScriptError passes on to View.SetScriptError.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_SetScriptError(HandleRef jarg1, int jarg2, string jarg3);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_GoBack(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_GoForward(HandleRef jarg1);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_SetInputState(HandleRef jarg1, int jarg2);

  [DllImport(SolrovioNativeDLL.Name)]
  public static extern int View_GetInputState(HandleRef jarg1);

  /// <summary>
  /// TriggerEvent takes only a string and has no argument blob, unlike DotNetBinder_RawEvent.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_TriggerEvent(HandleRef jarg1, string jarg2);

  /// <summary>
  /// The thunk and int id are the two fields of Binder.RegisterResult. Binder.Invoke later finds
  /// the invoker by that id and does nothing for an id it does not know.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_BindCallInternal(HandleRef jarg1, string jarg2, LansaNix.Binding.ManagedCallbackAOT jarg3, int jarg4);

  /// <summary>
  /// Events register with the same thunk and id shape, so calls and events share one id sequence
  /// drawn from Binder.LastId.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_RegisterForEventInternal(HandleRef jarg1, string jarg2, LansaNix.Binding.ManagedCallbackAOT jarg3, int jarg4);

  /// <summary>
  /// The pointer returned here becomes the view Binder's RawBinder, on which both bindings
  /// callbacks are then set.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern IntPtr View_GetBinder(HandleRef jarg1);

  /// <summary>
  /// The key event crosses as two ints with no HandleRef for the event itself.
  /// </summary>
  [DllImport(SolrovioNativeDLL.Name)]
  public static extern void View_DispatchKeyEventInternal(HandleRef jarg1, int jarg2, int jarg3);
}

}
