namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// This class specifies View creation properties.
/// </summary>
/// <remarks>
/// ViewInfo is used to specify the properties of a View that will be
/// created via the UISystem::CreateView method.
///
/// ShowImmediately property allows you to specify if the View should be
/// shown immediately or not. Set it to true if you want your View to start
/// loading right away, otherwise leave it false and manually call
/// UISystem::SetViewVisibility after you have filled the ViewListenerBase part of
/// the structure. That way you can be sure that all events are sent to the
/// ViewListener object.
///
/// It is possible to specify initial input behavior - set ViewInputState::Focused to forward input to the View.
/// </remarks>
public class ViewInfo : IDisposable {
  /// <summary>
  /// Native pointer wrapped in a HandleRef, so this wrapper stays reachable for the duration of
  /// each P/Invoke call that receives it. The finalizer therefore cannot free the native object
  /// mid-call.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object. Dispose clears it before deleting,
  /// so the native delete runs at most once.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer without allocating. Pass false for cMemoryOwn when another
  /// owner frees the object, so that Dispose only forgets the pointer.
  /// </summary>
  internal ViewInfo(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Constructs a ViewInfo instance with default values.
  /// </summary>
  public ViewInfo() : this(LansaNix_NativePINVOKE.new_ViewInfo(), true) {
  }

  /// <summary>
  /// Whether the View should start loading page and be shown immediately or not.
  /// </summary>
  public bool ShowImmediately {
    set {
      // No managed copy of any setting is kept. Every setter and getter reads or writes the native
      // ViewInfo directly, so values exist only while that object does.
      LansaNix_NativePINVOKE.ViewInfo_ShowImmediately_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.ViewInfo_ShowImmediately_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Initial input state.
  /// </summary>
  public ViewInputState InitialInputState {
    set {
      // The enum crosses as its int value. A native value with no matching member comes back as an
      // unnamed ViewInputState value rather than throwing.
      LansaNix_NativePINVOKE.ViewInfo_InitialInputState_set(swigCPtr, (int)value);
    } 
    get {
      ViewInputState ret = (ViewInputState)LansaNix_NativePINVOKE.ViewInfo_InitialInputState_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Width in pixels of the View.
  /// </summary>
  public int Width {
    set {
      LansaNix_NativePINVOKE.ViewInfo_Width_set(swigCPtr, value);
    } 
    get {
      int ret = LansaNix_NativePINVOKE.ViewInfo_Width_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Height in pixels of the View.
  /// </summary>
  public int Height {
    set {
      LansaNix_NativePINVOKE.ViewInfo_Height_set(swigCPtr, value);
    } 
    get {
      int ret = LansaNix_NativePINVOKE.ViewInfo_Height_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// X position on screen of the View.
  /// </summary>
  public int X {
    set {
      LansaNix_NativePINVOKE.ViewInfo_X_set(swigCPtr, value);
    } 
    get {
      int ret = LansaNix_NativePINVOKE.ViewInfo_X_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Y position on screen of the View.
  /// </summary>
  public int Y {
    set {
      LansaNix_NativePINVOKE.ViewInfo_Y_set(swigCPtr, value);
    } 
    get {
      int ret = LansaNix_NativePINVOKE.ViewInfo_Y_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Intentionally ignored on Android - all pixels that are not covered
  /// by a View shine through.
  /// </summary>
  public bool SupportClickThrough {
    set {
      LansaNix_NativePINVOKE.ViewInfo_SupportClickThrough_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.ViewInfo_SupportClickThrough_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Intentionally ignored on Android - LansaNix Android framework
  /// will always use 32 bit RGBA buffers, even if the actual content is
  /// an opaque site.
  /// </summary>
  public bool IsTransparent {
    set {
      LansaNix_NativePINVOKE.ViewInfo_IsTransparent_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.ViewInfo_IsTransparent_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Intentionally ignored on Android - View is always resized to the
  /// parent's width and height.
  /// </summary>
  public bool ScaleToFit {
    set {
      LansaNix_NativePINVOKE.ViewInfo_ScaleToFit_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.ViewInfo_ScaleToFit_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Enables or disables WebGL support, either accelerated or software.
  /// It's enabled by default.
  /// </summary>
  public bool EnableWebGLSupport {
    set {
      LansaNix_NativePINVOKE.ViewInfo_EnableWebGLSupport_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.ViewInfo_EnableWebGLSupport_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// If set to true, the views' content will be rendered on a custom
  /// SurfaceView instead of rendering it onto the main SurfaceView.
  /// </summary>
  public bool IsSurfaceView {
    set {
      LansaNix_NativePINVOKE.ViewInfo_IsSurfaceView_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.ViewInfo_IsSurfaceView_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// If set to true, the view will be rendered with software renderer
  /// instead of using OpenGL.
  /// </summary>
  public bool ForceSoftwareRendering {
    set {
      LansaNix_NativePINVOKE.ViewInfo_ForceSoftwareRendering_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.ViewInfo_ForceSoftwareRendering_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// If set to false, the views will not be resized when the device is
  /// rotated.
  /// </summary>
  public bool ResizeOnRotation {
    set {
      LansaNix_NativePINVOKE.ViewInfo_ResizeOnRotation_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.ViewInfo_ResizeOnRotation_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// If set to true, display density will not be used to perform
  /// scaling.
  /// </summary>
  public bool IgnoreDisplayDensity {
    set {
      LansaNix_NativePINVOKE.ViewInfo_IgnoreDisplayDensity_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.ViewInfo_IgnoreDisplayDensity_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// If set to false, the viewport meta tag will not be read or used.
  /// </summary>
  public bool EnableViewportMetaTag {
    set {
      LansaNix_NativePINVOKE.ViewInfo_EnableViewportMetaTag_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.ViewInfo_EnableViewportMetaTag_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native functions receive a null pointer instead of
  /// the call throwing.
  /// </summary>
  internal static HandleRef getCPtr(ViewInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Reaches the same Dispose, so an owned native object is still deleted when Dispose was never
  /// called.
  /// </summary>
  ~ViewInfo() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // The zero-handle check makes Dispose repeatable. A finalizer run after an explicit Dispose
      // finds the handle cleared and deletes nothing.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LansaNix_NativePINVOKE.delete_ViewInfo(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
}
}
