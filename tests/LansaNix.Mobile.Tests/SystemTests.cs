/*
 * Checks the UI system's lifecycle and its views: start, ready, stop and version checks, release
 * of disposed handlers, creation from ViewInfo, loading through the file handler, request
 * interception and direct view control. Most tests use the Engine harness, whose Pages, Log and
 * Events record what the engine does; a few start a system by hand to pass their own settings or
 * version. Results are compared as tuples or ordered lists, so the order of callbacks matters.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Xunit;

namespace LansaNix.Mobile.Tests;

public class SystemTests
{
    [Fact]
    public void StartsReadiesAndStops()
    {
        // 4000000000 is above int.MaxValue but fits the uint memory cache size; the settings read
        // back unchanged after initialization.
        var settings = new SystemSettings { iOS_UseURLCache = true, iOS_URLMemoryCacheSize = 4000000000, iOS_URLDiskCacheSize = 7 };
        var events = new Events();
        UISystem system = LansaNix_Native.InitializeUISystem(Versioning.SDKVersion, settings, events, new Log(), new Pages(), null);

        Assert.NotNull(system);
        // SystemReady has not fired before the first Update, and a second Update does not repeat
        // it.
        Assert.Equal(0, events.Ready);
        system.Update();
        system.Update();
        Assert.Equal(1, events.Ready);
        // Uninitialize returns true only the first time.
        Assert.True(system.Uninitialize());
        Assert.False(system.Uninitialize());
        Assert.Equal((true, 4000000000u, 7u), (settings.iOS_UseURLCache, settings.iOS_URLMemoryCacheSize, settings.iOS_URLDiskCacheSize));
    }

    [Fact]
    public void LetsGoOfDisposedListenersAndHandlers()
    {
        // UseAndDispose is not inlined, so its locals cannot keep the objects reachable from this
        // frame.
        WeakReference[] disposed = UseAndDispose();
        GC.Collect();
        // Finalizers run between two collections, so anything they release is collected by the
        // second.
        GC.WaitForPendingFinalizers();
        GC.Collect();

        // A survivor's type name becomes the failure message.
        Assert.All(disposed, wrapper => Assert.False(wrapper.IsAlive, wrapper.Target?.GetType().Name));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static WeakReference[] UseAndDispose()
    {
        var engine = new Engine();
        engine.Open("");
        engine.Dispose();
        // A ViewListenerBase that was never used is disposed alongside the harness's handlers.
        IDisposable[] used = [engine.Events, engine.Log, engine.Pages, engine.Listener, new ViewListenerBase()];
        foreach (IDisposable each in used)
            each.Dispose();
        return Array.ConvertAll(used, each => new WeakReference(each));
    }

    [Fact]
    public void RefusesAnotherSDKVersion()
    {
        var events = new Events();
        var log = new Log();

        // Adding 1 << 12 raises the major field packed into SDKVersion by one, so the engine
        // reports version 2 against its own 1.
        Assert.Null(LansaNix_Native.InitializeUISystem(Versioning.SDKVersion + (1 << 12), new SystemSettings(), events, log, new Pages(), null));
        // The mismatch reaches the event listener with OS error 0 and is also logged at S_Error.
        Assert.Equal("SET_SDKVersionMismatch 0 SDK version 2 does not match the engine's version 1", Assert.Single(events.Errors));
        Assert.Contains("S_Error SDK version 2 does not match the engine's version 1", log.Lines);
    }

    [Fact]
    public void PacksTheAssemblyVersion()
    {
        Version build = typeof(Versioning).Assembly.GetName().Version;

        Assert.Equal(build, Versioning.Build);
        Assert.Equal(build.Major << 12 | build.Minor << 8 | build.Build << 4 | build.Revision, Versioning.SDKVersion);
    }

    [Fact]
    public void LogsAndAssertsBrokenRules()
    {
        using var engine = new Engine();
        engine.Pages.Hold = true;
        engine.Open("");
        ResourceResponse response = engine.Pages.Held;
        // Serve already signals success, so the second SignalSuccess answers a response with no
        // request waiting and raises an engine assertion.
        engine.Pages.Serve("index.html", response);
        response.SignalSuccess();

        // A loaded page is logged at S_Info with the view's id.
        Assert.Contains("S_Info view " + engine.View.GetId() + ": loaded index.html", engine.Log.Lines);
        Assert.True(engine.Log.LengthsRight);
        Assert.Equal(["a response was answered with no request waiting"], engine.Log.Asserts);
    }

    /// <summary>
    /// Subclasses ViewListenerBase, where engine.Listener uses events, to show that CreateView
    /// accepts either kind.
    /// </summary>
    class Created : ViewListenerBase
    {
        public View View;
        public override void OnViewCreated(View view) => View = view;
    }

    [Fact]
    public void CreatesViewsFromTheirInfo()
    {
        using var engine = new Engine();
        var info = new ViewInfo();
        // Defaults: hidden, unfocused, WebGL, rotation resize and viewport meta tag on, display
        // density respected.
        Assert.Equal((false, ViewInputState.VIS_Unfocused, true, true, true, false), (info.ShowImmediately, info.InitialInputState, info.EnableWebGLSupport, info.ResizeOnRotation, info.EnableViewportMetaTag, info.IgnoreDisplayDensity));
        info.Width = 30;
        info.Height = 20;
        info.X = 5;
        info.IsTransparent = true;
        info.SupportClickThrough = true;
        info.InitialInputState = ViewInputState.VIS_Focused;
        var listenerBase = new Created();

        engine.System.CreateView(info, "index.html", engine.Listener);
        // The same info creates a second view with its own id; engine.View still holds the first.
        engine.System.CreateView(info, "index.html", listenerBase);

        View view = engine.View;
        Assert.Equal((30, 20, true, true, ViewInputState.VIS_Focused), (view.GetWidth(), view.GetHeight(), view.IsTransparent(), view.SupportsClickThrough(), view.GetInputState()));
        Assert.NotEqual(view.GetId(), listenerBase.View.GetId());
        // CreateView refuses a null info.
        Assert.Throws<ArgumentNullException>(() => engine.System.CreateView(null, "index.html", engine.Listener));
    }

    [Fact]
    public void LoadsPagesThroughTheFileHandler()
    {
        using var engine = new Engine();
        var loads = new List<string>();
        // The first response header is Content-Length, equal to the page text's length.
        engine.Listener.FinishLoad += (frame, path, main, status, headers) => loads.Add($"{path} {status} {headers[0].Field}={headers[0].Content}");
        engine.Listener.FailLoad += (frame, path, main, error) => loads.Add("failed " + path);
        engine.Pages.Files["b.html"] = "b";
        engine.Pages.Hold = true;

        // A hidden view reads nothing from Pages until SetShow(true).
        View view = engine.Open("", show: false);
        Assert.Empty(engine.Pages.Reads);
        view.SetShow(true);
        // The load stays unfinished until Serve answers the held response.
        Assert.False(view.HasLoadedEverything());
        engine.Pages.Serve("index.html", engine.Pages.Held);
        Assert.True(view.HasLoadedEverything());
        engine.Pages.Hold = false;
        view.Load("b.html");
        view.Load("missing.html");
        // A failed load keeps b.html as the current and last loaded path while recording
        // missing.html as requested and failed.
        Assert.Equal(("b.html", "missing.html", "b.html", "missing.html"), (view.GetCurentViewPath(), view.GetLastRequestedPath(), view.GetLastLoadedPath(), view.GetLastFailedPath()));
        // missing.html never entered the history, so the first GoBack returns to index.html and
        // the second does nothing; GoForward returns to b.html and Reload reloads it.
        view.GoBack();
        view.GoBack();
        view.GoForward();
        view.Reload(true);

        int length = engine.Pages.Files["index.html"].Length;
        Assert.Equal([$"index.html 200 Content-Length={length}", "b.html 200 Content-Length=1", "failed missing.html",
            $"index.html 200 Content-Length={length}", "b.html 200 Content-Length=1", "b.html 200 Content-Length=1"], loads);
    }

    [Fact]
    public void InterceptsRequests()
    {
        using var engine = new Engine();
        var answers = new Queue<Action<URLResponse>>();
        var loads = new List<string>();
        // Each intercepted request takes the next queued answer; three are queued for the three
        // requests below.
        engine.Listener.URLRequest += (url, response) => answers.Dequeue()(response);
        engine.Listener.FinishLoad += (frame, path, main, status, headers) => loads.Add(path);
        engine.Listener.FailLoad += (frame, path, main, error) => loads.Add(path + ": " + error);
        engine.Pages.Files["b.html"] = "b";
        View view = engine.Open("", show: false);
        // Interception starts before the view is shown, so the first load is intercepted too.
        view.InterceptURLRequests(true);

        answers.Enqueue(response => response.AllowRequest());
        // The redirect loads b.html, and FinishLoad reports b.html.
        answers.Enqueue(response => response.RedirectRequest("b.html"));
        // The denied request fails the load and is never read from Pages.
        answers.Enqueue(response => response.DenyRequest());
        view.SetShow(true);
        view.Load("index.html");
        view.Load("index.html");

        Assert.Equal(["index.html", "b.html", "index.html: the request was denied"], loads);
        Assert.Equal(["index.html", "b.html"], engine.Pages.Reads);
    }

    [Fact]
    public void ControlsAView()
    {
        using var engine = new Engine();
        var heard = new List<string>();
        // Bitmap sizes match four bytes per pixel: 4 by 3 gives 48 and 10 by 5 gives 200.
        engine.Listener.BitmapReady += (buffer, size) => heard.Add("bitmap " + size);
        engine.Listener.NewTouchEvent += (finger, phase, x, y) => heard.Add($"touch {finger} {phase} {x} {y}");
        engine.Listener.ReleaseEvent += () => heard.Add("release");
        View view = engine.Open("");

        view.Move(7, 8);
        view.Resize(10, 5);
        view.SetShow(false);
        view.SetInputState(ViewInputState.VIS_Focused);
        // Focusing an already focused view does not report the keyboard again, so only true and
        // then false are heard.
        view.SetInputState(ViewInputState.VIS_Focused);
        view.SetInputState(ViewInputState.VIS_Unfocused);
        // Injects a touch through the native side; TEP_Moved arrives as phase 1.
        Engine.Stub_Touch(View.getCPtr(view), 2, (int)ViewListenerBase.TouchEventPhase.TEP_Moved, 3, 4);
        IntPtr buffer = Marshal.AllocHGlobal(200);
        Marshal.WriteByte(buffer, 1);
        // 199 bytes is one short of the 10 by 5 bitmap, so only the 200-byte call succeeds.
        bool small = view.GetAsBitmap(buffer, 199), big = view.GetAsBitmap(buffer, 200);
        // The first byte, preset to 1, reads 0 after the calls.
        byte first = Marshal.ReadByte(buffer);
        Marshal.FreeHGlobal(buffer);
        // Destroy raises ReleaseEvent; width and height stay readable afterwards.
        view.Destroy();

        Assert.Equal((10, 5, false), (view.GetWidth(), view.GetHeight(), view.IsShowing()));
        Assert.Equal((false, true, 0), (small, big, (int)first));
        Assert.Equal([true, false], engine.Events.Keyboard);
        Assert.Equal(["bitmap 48", "bitmap 200", "touch 2 1 3 4", "release"], heard);
    }
}
