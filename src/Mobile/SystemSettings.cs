/*
 * Holds a native settings record whose properties read and write native fields directly on every
 * access. The public constructor allocates and owns the record, so disposing or finalizing that
 * wrapper deletes it. Wrappers built from an existing pointer own it only when constructed as
 * owners.
 */
namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;

public class SystemSettings : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SystemSettings(IntPtr cPtr, bool cMemoryOwn)
  {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public SystemSettings() : this(LansaNix_NativePINVOKE.new_SystemSettings(), true) {
  }

  /// <summary>
  /// This class stores these iOS-prefixed values on every platform; what they change is decided by
  /// native code.
  /// </summary>
  public bool iOS_UseURLCache {
    set {
      LansaNix_NativePINVOKE.SystemSettings_iOS_UseURLCache_set(swigCPtr, value);
    } 
    get {
      bool ret = LansaNix_NativePINVOKE.SystemSettings_iOS_UseURLCache_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// The sizes are unsigned, so negative values cannot be set. The unit is whatever the native
  /// field uses.
  /// </summary>
  public uint iOS_URLMemoryCacheSize {
    set {
      LansaNix_NativePINVOKE.SystemSettings_iOS_URLMemoryCacheSize_set(swigCPtr, value);
    } 
    get {
      uint ret = LansaNix_NativePINVOKE.SystemSettings_iOS_URLMemoryCacheSize_get(swigCPtr);
      return ret;
    } 
  }

  public uint iOS_URLDiskCacheSize {
    set {
      LansaNix_NativePINVOKE.SystemSettings_iOS_URLDiskCacheSize_set(swigCPtr, value);
    } 
    get {
      uint ret = LansaNix_NativePINVOKE.SystemSettings_iOS_URLDiskCacheSize_get(swigCPtr);
      return ret;
    } 
  }

  internal static HandleRef getCPtr(SystemSettings obj)
  {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SystemSettings()
  {
    Dispose();
  }

  public virtual void Dispose()
  {
    lock(this)
    {
      // A second Dispose, or the finalizer after an explicit Dispose, finds a zero handle and does
      // nothing.
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn)
        {
          swigCMemOwn = false;
          LansaNix_NativePINVOKE.delete_SystemSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}

}
