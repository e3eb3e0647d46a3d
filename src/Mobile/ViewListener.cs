namespace LansaNix.Mobile {
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

/// <summary>
/// This is the event interface for Views used on a mobile platform.
/// </summary>
/// <remarks>
/// ViewListener allows the application to receive important events and to
/// hook into LansaNix deeper. All methods have empty implementation by default.
///
/// It is possible for the user to inherit from ViewListener and implement the desired
/// events only.
///
/// All callbacks are handled on the main thread, to ease the need of thread
/// syncronization and to allow calling of GUI code directly from these functions.
/// </remarks>
public class ViewListener : ViewListenerBase {
  /// <summary>
  /// Pointer to the native ViewListener itself, distinct from the upcast pointer the base class
  /// keeps. Instances and UnmanagedReference use this one.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Maps each native listener pointer to its managed wrapper. Native code calls back into static
  /// methods that receive only that pointer as id, and the instance is found here. Entries are
  /// keyed by swigCPtr.Handle as it stands in SwigDirectorConnect.
  /// </summary>
  private static Dictionary<IntPtr, ViewListener> Instances = new Dictionary<IntPtr, ViewListener>();
  /// <summary>
  /// Called by LansaNix when it is safe to release the ViewListener instance.
  /// </summary>
  /// <remarks>
  /// You should not immediately release the object from memory
  /// or the application will crash! You might want to save a reference to the object
  /// in your own application and release it when all callbacks like Loaded or Failed are
  /// received.
  /// </remarks>
  public delegate void LansaNix_Release();

  /// <summary>
  /// Called at the end of the View constructor, after LansaNix has created a new View.
  /// </summary>
  /// <remarks>
  /// You can save the value of View for later use,
  /// by executing JavaScript code, or by getting properties, e.g.
  /// to know where your mouse cursor is at the moment.
  /// </remarks>
  /// <param name="view">
  /// The View that was just created.
  /// </param>
  public delegate void LansaNix_OnViewCreated(View view);

  /// <summary>
  /// Called when the HTML page has fully loaded and JavaScript executed. Onloaded javascript event has been raised.
  /// </summary>
  /// <param name="frameId">
  /// Identifier of the HTML frame.
  /// </param>
  /// <param name="validatedPath">
  /// This is the actual path of the HTML page.
  /// </param>
  /// <param name="isMainFrame">
  /// Indicates whether the HTML frame is the main frame of the page.
  /// </param>
  /// <param name="statusCode">
  /// Indicates the HTTP status code returned when the file was requested.
  /// </param>
  /// <param name="headers">
  /// List of HTTP headers returned with the file data.
  /// </param>
  /// <remarks>
  /// At this stage of the View's lifetime, JavaScript functions can be executed. It is also safe
  /// to call native functions bound with Bind or to fire Events to JavaScript from within this
  /// callback.
  /// </remarks>
  public delegate void LansaNix_OnFinishLoad(int frameId, string validatedPath, bool isMainFrame, int statusCode, HTTPHeader[] headers);

  /// <summary>
  /// Called when the HTML page has failed to load.
  /// </summary>
  /// <param name="frameId">
  /// Identifier of the HTML frame.
  /// </param>
  /// <param name="validatedPath">
  /// This is the actual path of the HTML page.
  /// </param>
  /// <param name="isMainFrame">
  /// Indicates whether the HTML frame is the main frame of the page.
  /// </param>
  /// <param name="error">
  /// Error description.
  /// </param>
  public delegate void LansaNix_OnFailLoad(int frameId, string validatedPath, bool isMainFrame, string error);

  /// <summary>
  /// Called when data file is requested.
  /// </summary>
  /// <param name="url">
  /// Data file URL.
  /// </param>
  /// <param name="response">
  /// The object that stores the response to the data request.
  /// </param>
  public delegate void LansaNix_OnURLRequest(string url, global::LansaNix.Mobile.URLResponse response);

  /// <summary>
  /// Called when the JavaScript context is cleared and all bindings are freed
  /// </summary>
  /// <param name="frameId">
  /// Identifier of the HTML frame.
  /// </param>
  /// <param name="path">
  /// Contains the path of the page. 
  /// </param>
  /// <param name="isMainFrame">
  /// Indicates whether the HTML frame is the main frame of the page.
  /// </param>
  public delegate void LansaNix_OnReadyForBindings(int frameId, string path, bool isMainFrame);

  /// <summary>
  /// Called when the HTML page unloads and its bindings are freed.
  /// </summary>
  /// <param name="frameId">
  /// Identifier of the HTML frame.
  /// </param>
  /// <param name="path">
  /// Contains the path of the page. 
  /// </param>
  /// <param name="isMainFrame">
  /// Indicates whether the HTML frame is the main frame of the page.
  /// </param>
  public delegate void LansaNix_OnBindingsReleased(int frameId, string path, bool isMainFrame);

  /// <summary>
  /// Called when an error occurs in the HTML page.
  /// </summary>
  /// <remarks>
  /// This function is called when a JavaScript error occurs or when an attempt to
  /// call a function, defined in C++, fails.
  /// </remarks>
  /// <param name="error">
  /// Error description.
  /// </param>
  public delegate void LansaNix_OnError(ViewError error);

  /// <summary>
  /// Called when the HTML page receives the 'console.log' message from the script context.
  /// </summary>
  /// <param name="level">
  /// The level of the provided message. E.g. Info, Warning, Error.
  /// </param>
  /// <param name="message">
  /// Console message.
  /// </param>
  /// <param name="sourceId">
  /// Address of the HTML file.
  /// </param>
  /// <param name="line">
  /// Line number in the HTML file.
  /// </param>
  public delegate void LansaNix_OnScriptMessage(ViewListenerBase.MessageLevel level, string message, string sourceId, int line);

  /// <summary>
  /// Called when an event is fired from the Views side and hasn't been subscribed to.
  /// </summary>
  /// <remarks>
  /// This callback allows for Views to create events on their own. The events have no predefined
  /// names and arguments and the user has to use the passed arguments to determine what the call is about.
  /// The CallbackArguments provide you with various methods for getting argument types and values and its
  /// the user's responsibility to use proper types when getting values off.
  /// </remarks>
  /// <param name="eventName">
  /// Name of the fired event.
  /// </param>
  /// <param name="arguments">
  /// Object with the arguments of the event.
  /// </param>
  public delegate void LansaNix_OnCallback(string eventName, global::LansaNix.Mobile.Binding.CallbackArguments arguments);

  /// <summary>
  /// Called when JavaScript alert, confirm or prompt dialog is displayed.
  /// </summary>
  /// <remarks>
  /// There is no UI for the user to interract with, so the application
  /// has to resolve the dialog in a deffered manner, by calling
  /// JavaScriptMessageResult::Done.
  /// </remarks>
  /// <param name="message">
  /// The message for the user.
  /// </param>
  /// <param name="defaultPrompt">
  /// Default response for prompt requests.
  /// </param>
  /// <param name="frameUrl">
  /// URL of the HTML frame.
  /// </param>
  /// <param name="messageType">
  /// The type of message (alert, confirm or prompt).
  /// <seealso cref="Solrovio::UI::ViewListenerBase::JavaScriptMessageType"/>
  /// </param>
  public delegate void LansaNix_OnJavaScriptMessage(string message, string defaultPrompt, string frameUrl, int messageType);

  /// <summary>
  /// Called when touch event is occured when its listener is registered.
  /// </summary>
  /// <param name="fingerId">
  /// ID of the affected finger.
  /// </param>
  /// <param name="phase">
  /// What happened with the fingerId.
  /// </param>
  /// <param name="x">
  /// X position of the finger.
  /// </param>
  /// <param name="y">
  /// Y position of the finger.
  /// </param>
  public delegate void LansaNix_OnNewTouchEvent(int fingerId, int phase, int x, int y);

  /// <summary>
  /// Called when the View side has bitmap waiting.
  /// </summary>
  /// <remarks>
  /// The ViewListener has to call Solrovio::UI::View::GetBitmap() when it receives such notification,
  /// otherwise the View will always have bitmap ready to copy in remote scenarios.
  /// </remarks>
  /// <param name="buffer">
  /// Buffer containing the bitmap.
  /// </param>
  /// <param name="size">
  /// Size of the buffer.
  /// </param>
  public delegate void LansaNix_OnBitmapReady(IntPtr buffer, int size);

  /// <summary>
  /// Every event is null until something subscribes. Each On* override checks for null, so an event
  /// with no subscribers is dropped without error.
  /// </summary>
  public event LansaNix_Release ReleaseEvent;

  public event LansaNix_OnViewCreated ViewCreated;

  public event LansaNix_OnFinishLoad FinishLoad;

  public event LansaNix_OnFailLoad FailLoad;

  public event LansaNix_OnURLRequest URLRequest;

  public event LansaNix_OnReadyForBindings ReadyForBindings;

  public event LansaNix_OnBindingsReleased BindingsReleased;

  public event LansaNix_OnError Error;

  public event LansaNix_OnScriptMessage ScriptMessage;

  public event LansaNix_OnCallback Callback;

  public event LansaNix_OnJavaScriptMessage JavaScriptMessage;

  public event LansaNix_OnNewTouchEvent NewTouchEvent;

  public event LansaNix_OnBitmapReady BitmapReady;

  /// <summary>
  /// The base wrapper receives the pointer converted to its ViewListenerBase type, while this class
  /// keeps the pointer it was given. Both refer to the same native object.
  /// </summary>
  internal ViewListener(IntPtr cPtr, bool cMemoryOwn) : base(LansaNix_NativePINVOKE.ViewListener_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Constructs a ViewListener instance with null values for the event callbacks.
  /// </summary>
  public ViewListener() : this(LansaNix_NativePINVOKE.new_ViewListener(), true) {
    // Only the public constructor connects the director. Wrappers built by the internal
    // constructor around an existing pointer are not added to Instances, so native callbacks are
    // never dispatched to them.
    SwigDirectorConnect();
    UnmanagedReference.Register(swigCPtr);
  }

  internal static HandleRef getCPtr(ViewListener obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ViewListener() {
    Dispose();
  }

  /// <inheritdoc/>
  public override void Dispose() {
    // Unregister runs before the lock and before the handle is cleared, so it receives the same
    // handle that the constructor registered.
    UnmanagedReference.Unregister(swigCPtr);
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Cleared before the native delete, so a second Dispose or the finalizer never deletes
        // twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LansaNix_NativePINVOKE.delete_ViewListener(swigCPtr);
        }
        Instances.Remove(swigCPtr.Handle);
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // Runs inside the same lock, after this class's pointer is cleared, and lets
      // ViewListenerBase dispose the upcast pointer it holds.
      base.Dispose();
    }
  }

  /// <summary>
  /// Returns the number of subscribers to the FailLoad event.
  /// </summary>
  public int FailLoadSubscribersCount() {
    // Each subscription counts once, so the same handler added twice counts as 2. No subscribers
    // gives 0, not an exception.
    if (FailLoad == null) {
      return 0;
    }
    return FailLoad.GetInvocationList().Length;
  }

  /// <inheritdoc/>
  public override void Release() {
    if (ReleaseEvent != null) {
      ReleaseEvent();
    }
  }

  /// <inheritdoc/>
  public override void OnViewCreated(View view) {
    if (ViewCreated != null) {
      ViewCreated(view);
    }
  }

  /// <inheritdoc/>
  public override void OnFinishLoad(int frameId, string validatedPath, bool isMainFrame, int statusCode, HTTPHeader[] headers) {
    if (FinishLoad != null) {
      FinishLoad(frameId, validatedPath, isMainFrame, statusCode, headers);
    }
  }

  /// <inheritdoc/>
  public override void OnFailLoad(int frameId, string validatedPath, bool isMainFrame, string error) {
    if (FailLoad != null) {
      FailLoad(frameId, validatedPath, isMainFrame, error);
    }
  }

  /// <inheritdoc/>
  public override void OnURLRequest(string url, URLResponse response) {
    if (URLRequest != null) {
      URLRequest(url, response);
    }
  }

  /// <inheritdoc/>
  public override void OnReadyForBindings(int frameId, string path, bool isMainFrame) {
    if (ReadyForBindings != null) {
      ReadyForBindings(frameId, path, isMainFrame);
    }
  }

  /// <inheritdoc/>
  public override void OnBindingsReleased(int frameId, string path, bool isMainFrame) {
    if (BindingsReleased != null) {
      BindingsReleased(frameId, path, isMainFrame);
    }
  }

  /// <inheritdoc/>
  public override void OnError(ViewError error) {
    if (Error != null) {
      Error(error);
    }
  }

  /// <inheritdoc/>
  public override void OnScriptMessage(ViewListenerBase.MessageLevel level, string message, string sourceId, int line) {
    if (ScriptMessage != null) {
      ScriptMessage(level, message, sourceId, line);
    }
  }

  /// <inheritdoc/>
  public override void OnCallback(string eventName, LansaNix.Mobile.Binding.CallbackArguments arguments) {
    if (Callback != null) {
      Callback(eventName, arguments);
    }
  }

  /// <inheritdoc/>
  public override void OnJavaScriptMessage(string message, string defaultPrompt, string frameUrl, int messageType) {
    if (JavaScriptMessage != null) {
      JavaScriptMessage(message, defaultPrompt, frameUrl, messageType);
    }
  }

  /// <inheritdoc/>
  public override void OnNewTouchEvent(int fingerId, int phase, int x, int y) {
    if (NewTouchEvent != null) {
      NewTouchEvent(fingerId, phase, x, y);
    }
  }

  /// <inheritdoc/>
  public override void OnBitmapReady(IntPtr buffer, int size) {
    if (BitmapReady != null) {
      BitmapReady(buffer, size);
    }
  }

  /// <summary>
  /// Native-side callback signatures. Managed objects arrive as raw IntPtr and enums as int. Each
  /// signature adds a trailing id, the native listener pointer used to look up the wrapper in
  /// Instances.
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
  /// The delegates are kept in fields because native code holds function pointers to them. A
  /// delegate referenced only from native code could be collected, and a later callback would then
  /// jump into freed code.
  /// </summary>
  private SwigDelegate_Release swigDelegate0;
  private SwigDelegate_OnViewCreated swigDelegate1;
  private SwigDelegate_OnFinishLoad swigDelegate2;
  private SwigDelegate_OnFailLoad swigDelegate3;
  private SwigDelegate_OnURLRequest swigDelegate4;
  private SwigDelegate_OnReadyForBindings swigDelegate5;
  private SwigDelegate_OnBindingsReleased swigDelegate6;
  private SwigDelegate_OnError swigDelegate7;
  private SwigDelegate_OnScriptMessage swigDelegate8;
  private SwigDelegate_OnCallback swigDelegate9;
  private SwigDelegate_OnJavaScriptMessage swigDelegate10;
  private SwigDelegate_OnNewTouchEvent swigDelegate11;
  private SwigDelegate_OnBitmapReady swigDelegate12;
  
  private void SwigDirectorConnect()
  {
    // Registered before the delegates are handed over, so a callback arriving during or right
    // after director_connect already finds this instance. The indexer overwrites an earlier entry
    // for the same address instead of throwing as Add would.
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
    // The delegate order must match the native director_connect parameter order, 0 through 12. A
    // swap would route one event into another's handler with the wrong argument layout.
    LansaNix_NativePINVOKE.ViewListener_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3, swigDelegate4, swigDelegate5, swigDelegate6, swigDelegate7, swigDelegate8, swigDelegate9, swigDelegate10, swigDelegate11, swigDelegate12);
  }

  /// <summary>
  /// True when the method matching the name and exact parameter types is declared by a subclass of
  /// ViewListener rather than by ViewListener itself. The swigMethodTypes arrays supply those
  /// parameter lists.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(ViewListener));
    return hasDerivedMethod;
  }

  /// <summary>
  /// Static because native code calls through a plain function pointer; the attribute marks it for
  /// reverse P/Invoke under Mono AOT. An id missing from Instances makes the indexer throw
  /// KeyNotFoundException.
  /// </summary>
  [MonoPInvokeCallback(typeof(SwigDelegate_Release))]
  private static void SwigDirectorRelease(IntPtr id) {
    Instances[id].Release();
  }

  /// <summary>
  /// Each swigMethodTypesN matches the virtual method of delegate N, not the callback declared
  /// right below it. Here, Release takes no parameters.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] {  };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnViewCreated))]
  private static void SwigDirectorOnViewCreated(IntPtr view, IntPtr id) {
    // The View wrapper is created with cMemoryOwn false, so disposing it never deletes the native
    // View. A zero pointer reaches subscribers as null.
    Instances[id].OnViewCreated((view == IntPtr.Zero) ? null : new View(view, false));
  }

  private static Type[] swigMethodTypes1 = new Type[] { typeof(View) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnFinishLoad))]
  private static void SwigDirectorOnFinishLoad(int frameId, string validatedPath, bool isMainFrame, int statusCode, IntPtr headers, IntPtr id) {
    // The native header pointer is converted to an HTTPHeader array before dispatch, so
    // subscribers never see the raw pointer.
    Instances[id].OnFinishLoad(frameId, validatedPath, isMainFrame, statusCode, ViewListenerBase.GetHeaders(headers));
  }

  private static Type[] swigMethodTypes2 = new Type[] { typeof(int), typeof(string), typeof(bool), typeof(int), typeof(HTTPHeader[]) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnFailLoad))]
  private static void SwigDirectorOnFailLoad(int frameId, string validatedPath, bool isMainFrame, string error, IntPtr id) {
    Instances[id].OnFailLoad(frameId, validatedPath, isMainFrame, error);
  }

  private static Type[] swigMethodTypes3 = new Type[] { typeof(int), typeof(string), typeof(bool), typeof(string) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnURLRequest))]
  private static void SwigDirectorOnURLRequest(string url, IntPtr response, IntPtr id) {
    // Same rule as the view: the response is borrowed, not owned, and is null when the native
    // pointer is zero.
    Instances[id].OnURLRequest(url, (response == IntPtr.Zero) ? null : new URLResponse(response, false));
  }

  private static Type[] swigMethodTypes4 = new Type[] { typeof(string), typeof(URLResponse) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnReadyForBindings))]
  private static void SwigDirectorOnReadyForBindings(int frameId, string path, bool isMainFrame, IntPtr id) {
    Instances[id].OnReadyForBindings(frameId, path, isMainFrame);
  }

  private static Type[] swigMethodTypes5 = new Type[] { typeof(int), typeof(string), typeof(bool) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnBindingsReleased))]
  private static void SwigDirectorOnBindingsReleased(int frameId, string path, bool isMainFrame, IntPtr id) {
    Instances[id].OnBindingsReleased(frameId, path, isMainFrame);
  }

  private static Type[] swigMethodTypes6 = new Type[] { typeof(int), typeof(string), typeof(bool) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnError))]
  private static void SwigDirectorOnError(IntPtr error, IntPtr id) {
    // The error wrapper is borrowed as well; cMemoryOwn false leaves deletion to native code.
    Instances[id].OnError(new ViewError(error, false));
  }

  private static Type[] swigMethodTypes7 = new Type[] { typeof(ViewError) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnScriptMessage))]
  private static void SwigDirectorOnScriptMessage(int level, string message, string sourceId, int line, IntPtr id) {
    // A level with no matching MessageLevel member passes through as an unnamed value rather than
    // throwing.
    Instances[id].OnScriptMessage((ViewListenerBase.MessageLevel)level, message, sourceId, line);
  }

  private static Type[] swigMethodTypes8 = new Type[] { typeof(ViewListenerBase.MessageLevel), typeof(string), typeof(string), typeof(int) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnCallback))]
  private static void SwigDirectorOnCallback(string eventName, IntPtr arguments, IntPtr id) {
    Instances[id].OnCallback(eventName, new LansaNix.Mobile.Binding.CallbackArguments(arguments));
  }

  private static Type[] swigMethodTypes9 = new Type[] { typeof(string), typeof(LansaNix.Mobile.Binding.CallbackArguments) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnJavaScriptMessage))]
  private static void SwigDirectorOnJavaScriptMessage(string message, string defaultPrompt, string frameUrl, int messageType, IntPtr id) {
    Instances[id].OnJavaScriptMessage(message, defaultPrompt, frameUrl, messageType);
  }

  private static Type[] swigMethodTypes10 = new Type[] { typeof(string), typeof(string), typeof(string), typeof(int) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnNewTouchEvent))]
  private static void SwigDirectorOnNewTouchEvent(int fingerId, int phase, int x, int y, IntPtr id) {
    Instances[id].OnNewTouchEvent(fingerId, phase, x, y);
  }

  private static Type[] swigMethodTypes11 = new Type[] { typeof(int), typeof(int), typeof(int), typeof(int) };
  [MonoPInvokeCallback(typeof(SwigDelegate_OnBitmapReady))]
  private static void SwigDirectorOnBitmapReady(IntPtr buffer, int size, IntPtr id) {
    // The buffer stays a raw native address. Nothing is copied into managed memory here, and size
    // is passed through unchanged.
    Instances[id].OnBitmapReady(buffer, size);
  }

  private static Type[] swigMethodTypes12 = new Type[] { typeof(IntPtr), typeof(int) };
}
}
