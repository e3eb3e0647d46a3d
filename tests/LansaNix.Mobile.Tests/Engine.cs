/*
 * Test harness around one UI system: Engine starts it with Events, Log and Pages, and gives each
 * view it creates a listener that records what the page says. Pages answers the engine's file
 * reads from an in-memory map, or holds a response so a test can answer it later. Open writes a
 * page around a script, creates a view and returns the view stored by ViewCreated. Dispose shuts
 * the system down and leaves the handlers to the caller.
 */
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

// The stand-in holds one UI system per process, as the engine does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LansaNix.Mobile.Tests;

/// <summary>Serves the pages in Files; with Hold set it keeps the response for the test to answer.</summary>
class Pages : FileHandler
{
    /// <summary>
    /// Maps a url to page text; Reads records every requested url in order, held or not.
    /// </summary>
    public Dictionary<string, string> Files = new();
    public List<string> Reads = new();
    public bool Hold;
    /// <summary>
    /// Each new request with Hold set replaces Held, so only the latest one can be answered later.
    /// </summary>
    public ResourceResponse Held;

    public override void ReadFile(string url, ResourceResponse response)
    {
        Reads.Add(url);
        if (Hold)
            Held = response;
        else
            Serve(url, response);
    }

    public void Serve(string url, ResourceResponse response)
    {
        // An unknown url fails the response, which the view reports through FailLoad.
        if (!Files.TryGetValue(url, out string text))
        {
            response.SignalFailure();
            return;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        // The buffer is sized in UTF-8 bytes, not characters, and filled before SignalSuccess.
        Marshal.Copy(bytes, 0, response.GetBuffer((uint)bytes.Length), bytes.Length);
        response.SignalSuccess();
    }
}

class Log : ILogHandler
{
    public List<string> Lines = new();
    public List<string> Asserts = new();
    public bool LengthsRight = true;

    public override void WriteLog(Severity severity, string message, uint length)
    {
        // &= latches false: one length that differs from the message's UTF-8 byte count fails the
        // check for good.
        LengthsRight &= Encoding.UTF8.GetByteCount(message) == length;
        Lines.Add(severity + " " + message);
    }

    /// <summary>
    /// Engine assertions are kept for the test to check rather than thrown.
    /// </summary>
    public override void Assert(string message) => Asserts.Add(message);
}

class Events : EventListener
{
    /// <summary>
    /// Counts SystemReady calls; it stays 0 until System.Update runs.
    /// </summary>
    public int Ready;
    public List<string> Errors = new();
    public List<bool> Keyboard = new();

    public override void SystemReady() => Ready++;
    /// <summary>
    /// Each error is kept as code, OS error number and message.
    /// </summary>
    public override void OnError(SystemError error) => Errors.Add(error.ErrorCode + " " + error.OSError + " " + error.Error);
    public override void OnSoftwareKeyboardVisibilityChanged(bool visible) => Keyboard.Add(visible);
}

/// <summary>A started UI system, and views whose listener records what the page says.</summary>
class Engine : IDisposable
{
    public Pages Pages = new();
    public Log Log = new();
    public Events Events = new();
    public UISystem System;
    public ViewListener Listener = new();
    public List<string> Said = new();
    public View View;

    [DllImport("SolrovioAndroidNative")]
    public static extern void Stub_Touch(HandleRef view, int fingerId, int phase, int x, int y);

    public Engine()
    {
        System = LansaNix_Native.InitializeUISystem(Versioning.SDKVersion, new SystemSettings(), Events, Log, Pages, null);
        // SystemReady is delivered by Update, not during initialization.
        System.Update();
        // Open and ReadyForBindings handlers read View right after CreateView, so they rely on
        // this having run by then.
        Listener.ViewCreated += view => View = view;
        // Said keeps only message text, and errors as code: message, in the order heard.
        Listener.ScriptMessage += (level, message, source, line) => Said.Add(message);
        Listener.Error += error => Said.Add(error.ErrorCode + ": " + error.Error);
    }

    /// <summary>Creates a view of page, whose body is script.</summary>
    public View Open(string script, string page = "index.html", bool show = true)
    {
        Pages.Files[page] = "<html><body>\n<script>" + script + "</script>\n</body></html>";
        // With show false the page is not read until the view is shown.
        using var info = new ViewInfo { Width = 4, Height = 3, ShowImmediately = show };
        System.CreateView(info, page, Listener);
        return View;
    }

    /// <summary>
    /// Only the system is shut down; Events, Log, Pages and Listener stay undisposed.
    /// </summary>
    public void Dispose() => System.Uninitialize();
}
