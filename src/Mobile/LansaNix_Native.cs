namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The engine's module functions.
/// </summary>
public class LansaNix_Native {
  /// <summary>
  /// Starts the engine's UI system. Pass Versioning.SDKVersion, and a null allocator for the
  /// engine's own. Returns null when the engine refuses; EventListener.OnError tells why.
  /// Uninitialize frees the returned system, so the wrapper does not own it.
  /// </summary>
  public static UISystem InitializeUISystem(int sdkVersion, SystemSettings settings, EventListener listener, ILogHandler logHandler, FileHandler fileHandler, SWIGTYPE_p_Solrovio__MemoryManagement__IAllocator allocator) {
    IntPtr cPtr = LansaNix_NativePINVOKE.InitializeUISystem(sdkVersion, SystemSettings.getCPtr(settings), EventListener.getCPtr(listener), ILogHandler.getCPtr(logHandler), FileHandler.getCPtr(fileHandler), SWIGTYPE_p_Solrovio__MemoryManagement__IAllocator.getCPtr(allocator));
    UISystem ret = (cPtr == IntPtr.Zero) ? null : new UISystem(cPtr, false);
    return ret;
  }
}

}
