// Shows one page in a view: the page calls a bound C# method, triggers an event that C# hears and
// hears an event that C# fires. Runs on the engine stand-in in stubs/native.
using System.Runtime.InteropServices;
using LansaNix.Mobile;
using LansaNix.Mobile.Binding;

string page = args.Length > 0 ? args[0] : "index.html";
var events = new Events();
UISystem system = LansaNix_Native.InitializeUISystem(Versioning.SDKVersion, new SystemSettings(), events, new Log(), new Files(), null);
if (system == null)
    return 1;
// Update is called repeatedly until Events.SystemReady sets Ready, and the view is created only
// after that.
while (!events.Ready)
    system.Update();

View view = null;
string failure = null;
bool loaded = false;
var listener = new ViewListener();
listener.ViewCreated += created => view = created;
listener.ReadyForBindings += (frameId, path, isMainFrame) =>
{
    // The (int) casts unbox Content, so both arguments must arrive as VT_Integer: add(2, 3)
    // returns 5, while a VT_Number such as 2.5 makes the unbox throw InvalidCastException.
    view.BindCall("add", new Func<string, Value[], object>((name, values) => (int)values[0].Content + (int)values[1].Content));
    view.RegisterForEvent("greeted", new Action<string, Value[]>((name, values) => Console.WriteLine($"event {name}: {values[0].Content}")));
};
listener.FinishLoad += (frameId, path, isMainFrame, statusCode, headers) => loaded = true;
// The failure is only recorded here; it is printed after the view and system are torn down, and it
// makes the exit code 1.
listener.FailLoad += (frameId, path, isMainFrame, error) => failure = $"{path} failed to load: {error}";
listener.ScriptMessage += (level, message, sourceId, line) => Console.WriteLine($"console {sourceId}:{line}: {message}");
listener.Error += error => Console.WriteLine($"page error {error.ErrorCode}: {error.Error}");

using (var info = new ViewInfo { Width = 320, Height = 240, ShowImmediately = true })
    system.CreateView(info, page, listener);
// The hello event goes out with a string and an int, and only if FinishLoad fired before
// CreateView returned.
if (loaded)
    view.TriggerEvent("hello", "the page", 3);
view.Destroy();
system.Uninitialize();
if (failure != null)
{
    Console.WriteLine(failure);
    return 1;
}
return 0;

/// <summary>Serves the files beside the program.</summary>
class Files : FileHandler
{
    public override void ReadFile(string url, ResourceResponse response)
    {
        string path = Path.Combine(AppContext.BaseDirectory, url);
        if (!File.Exists(path))
        {
            response.SignalFailure();
            return;
        }
        byte[] bytes = File.ReadAllBytes(path);
        // GetBuffer is asked for exactly the file's length and receives every byte before
        // SignalSuccess; an empty file asks for 0 bytes and copies none.
        Marshal.Copy(bytes, 0, response.GetBuffer((uint)bytes.Length), bytes.Length);
        response.SignalSuccess();
    }
}

class Log : ILogHandler
{
    public override void WriteLog(Severity severity, string message, uint length) => Console.WriteLine($"log {severity}: {message}");
    public override void Assert(string message) => Console.WriteLine($"assert: {message}");
}

class Events : EventListener
{
    public bool Ready;
    public override void SystemReady() => Ready = true;
    public override void OnError(SystemError error) => Console.WriteLine($"system error {error.ErrorCode}: {error.Error}");
}
