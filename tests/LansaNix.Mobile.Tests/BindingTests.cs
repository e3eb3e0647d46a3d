/*
 * Drives the binding layer through the Engine harness: pages run scripts, call C# delegates bound
 * by name, trigger events in both directions and receive keys. Bindings are made inside
 * ReadyForBindings, which fires on each load, reloads included, so a reload drops a binding unless
 * the handler binds it again. Each test collects what the page logs or reports as errors into
 * lists and compares them in order. The last test builds an argument blob by hand to drive
 * Importer and GenericInvoker without a page.
 */
using System.Runtime.InteropServices;
using LansaNix.Binding;
using LansaNix.Mobile.Binding;
using Xunit;

namespace LansaNix.Mobile.Tests;

public class BindingTests
{
    /// <summary>
    /// Array content recurses as [a,b] and anything else prints as Type:Content, so a null shows as
    /// VT_Null: and [1,[2]] as [VT_Integer:1,[VT_Integer:2]].
    /// </summary>
    static string Show(Value value) => value.Content is Value[] values
        ? "[" + string.Join(",", values.Select(Show)) + "]"
        : value.Type + ":" + value.Content;

    [Fact]
    public void RunsScriptsAndHearsThePage()
    {
        using var engine = new Engine();
        var heard = new List<string>();
        // Console messages arrive as level, text, source file and line.
        engine.Listener.ScriptMessage += (level, message, source, line) => heard.Add($"{level} {message} {source}:{line}");
        // The message type arrives as a number and is cast to its enum to print JSMT_ names; an
        // alert's empty prompt shows as a double space.
        engine.Listener.JavaScriptMessage += (message, prompt, url, type) => heard.Add($"{(ViewListenerBase.JavaScriptMessageType)type} {message} {prompt} {url}");
        View view = engine.Open("console.log('a', 1);\nconsole.warn('b');");

        // Lines in an executed script count from its own first line, giving :1 for console.error
        // and :2 for the final console.log.
        view.ExecuteScript("console.error('c');\nalert('d'); console.log(confirm('e'), prompt('f', 'g'))");
        view.ExecuteScript("nothing()");

        // confirm and prompt return false and null here, which the final console.log prints.
        Assert.Equal(["ML_INFO a 1 index.html:2", "ML_WARNING b index.html:3", "ML_ERROR c index.html:1", "JSMT_Alert d  index.html",
            "JSMT_Confirm e  index.html", "JSMT_Prompt f g index.html", "ML_INFO false null index.html:2"], heard);
        // An undefined function reaches the listener's Error as VET_ScriptError, not as a console
        // message.
        Assert.Equal("VET_ScriptError: ReferenceError: identifier 'nothing' undefined", engine.Said.Last());
    }

    [Fact]
    public void BindsCSharpForThePage()
    {
        using var engine = new Engine();
        var calls = new List<string>();
        // engine.View is already set here because ViewCreated has run by the time the page asks
        // for bindings.
        engine.Listener.ReadyForBindings += (frame, path, main) =>
        {
            // A bound delegate takes the call's name first and the page arguments as Values; its
            // return value goes back to the page.
            engine.View.BindCall("add", new Func<string, Value[], object>((name, values) =>
            {
                calls.Add(name + " " + string.Join(" ", values.Select(Show)));
                // 1 arrives as an int and 2.5 as a double, so the page logs 3.5.
                return (int)values[0].Content + (double)values[1].Content;
            }));
            // An exception from a binding is reported as VET_CallFailed with its message and also
            // thrown into the page, where catch sees the same e.message.
            engine.View.BindCall("fail", new Action<string, Value[]>((name, values) => throw new InvalidOperationException("no")));
        };

        View view = engine.Open("console.log(engine.call('add', 1, 2.5, 'x', true, [1, [2]], null));" +
            "try { engine.call('fail') } catch (e) { console.log('caught ' + e.message) }" +
            "try { engine.call('missing') } catch (e) { console.log('caught ' + e.message) }");

        // 1 maps to VT_Integer, 2.5 to VT_Number, true to VT_Boolean with C# bool content, nested
        // arrays to Value[] content and null to VT_Null with null content.
        Assert.Equal(["add VT_Integer:1 VT_Number:2.5 VT_String:x VT_Boolean:True [VT_Integer:1,[VT_Integer:2]] VT_Null:"], calls);
        // The listener hears each failure before the page's catch block runs; an unbound name
        // fails with no binding named missing.
        Assert.Equal(["3.5", "VET_CallFailed: no", "caught no", "VET_CallFailed: no binding named missing", "caught no binding named missing"], engine.Said);
        // A delegate without the leading name parameter is refused when it is bound.
        Assert.Throws<UnsupportedCallbackException>(() => view.BindCall("add", new Func<Value[], object>(values => null)));
    }

    [Fact]
    public void HearsPageEvents()
    {
        using var engine = new Engine();
        var heard = new List<string>();
        engine.Listener.ReadyForBindings += (frame, path, main) =>
            engine.View.RegisterForEvent("done", new Action<string, Value[]>((name, values) => heard.Add(name + " " + Show(values[0]))));
        // Only triggers with no registered handler reach Callback: done appears once, through its
        // handler, and other arrives here.
        engine.Listener.Callback += (name, arguments) => heard.Add(name + " " + string.Join(" ", arguments.Arguments.Select(Show)));

        engine.Open("engine.trigger('done', 'yes'); engine.trigger('other', 2, 'b')");

        Assert.Equal(["done VT_String:yes", "other VT_Integer:2 VT_String:b"], heard);
    }

    [Fact]
    public void FiresEventsIntoThePageAndBack()
    {
        using var engine = new Engine();
        var back = new List<string>();
        engine.Listener.ReadyForBindings += (frame, path, main) =>
            engine.View.BindCall("back", new Action<string, Value[]>((name, values) => back.Add(string.Join(" ", values.Select(Show)))));
        // The all handler forwards every argument to the back binding, so values go from C# into
        // the page and return as Values.
        View view = engine.Open("engine.on('all', function () { engine.call.apply(null, ['back'].concat(Array.prototype.slice.call(arguments))) });" +
            "engine.on('one', function (a) { console.log('one ' + a + ' ' + arguments.length) })");

        // With no arguments the page handler sees a as undefined and arguments.length as 0.
        view.TriggerEvent("one");
        view.TriggerEvent("one", "ü");
        // bool, int, double and string become their Value types, object[] and List<double> become
        // arrays, null becomes VT_Null, and a Value passes as it is.
        view.TriggerEvent("all", true, -7, 0.5, "s", new object[] { 1, "a" }, (object)null, new Value(Value.ValueType.VT_Integer, 3), new List<double> { 1e300 });

        Assert.Equal(["one undefined 0", "one ü 1"], engine.Said);
        // 1e300 returns as a VT_Number double, which C# prints as 1E+300.
        Assert.Equal(["VT_Boolean:True VT_Integer:-7 VT_Number:0.5 VT_String:s [VT_Integer:1,VT_String:a] VT_Null: VT_Integer:3 [VT_Number:1E+300]"], back);
    }

    [Fact]
    public void SendsKeysToTheFocusedPage()
    {
        using var engine = new Engine();
        View view = engine.Open("engine.on('key', function (state, character) { console.log(state + ' ' + character) })");

        view.DispatchKeyEventInternal(1, 65);
        view.SetInputState(ViewInputState.VIS_Focused);
        view.DispatchKeyEventInternal(2, 66);

        // Only the key sent after focusing is logged, as state then character code.
        Assert.Equal(["2 66"], engine.Said);
    }

    [Fact]
    public void BindingsFollowThePage()
    {
        using var engine = new Engine();
        bool bind = true;
        int called = 0;
        // Each call returns the new count, so the page logs 1 and later 2.
        Func<string, Value[], object> handler = (name, values) => ++called;
        // The flag decides on each load whether the binding is made again.
        engine.Listener.ReadyForBindings += (frame, path, main) => { if (bind) engine.View.BindCall("f", handler); };
        View view = engine.Open("console.log(engine.call('f'))");

        bind = false;
        // Without rebinding the page's call fails: the listener hears VET_CallFailed, then the
        // uncaught throw surfaces as VET_ScriptError.
        view.Reload(false);
        bind = true;
        view.Reload(false);
        // Register's result holds the thunk and id that run this binding; they are kept so the
        // call can be made after the view is gone.
        LansaNix.Binding.Binder.RegisterResult bound = view.Binder.Register("f", handler);
        view.Destroy();
        // A 12-byte blob: an 8-byte total length of 12, then a 4-byte argument count of 0.
        IntPtr blob = Marshal.AllocHGlobal(12);
        Marshal.WriteInt64(blob, 12);
        Marshal.WriteInt32(blob, 8, 0);
        // Run after Destroy, the thunk neither calls the handler nor adds to Said, so called stays
        // 2.
        bound.thunk(bound.id, blob, 1);
        Marshal.FreeHGlobal(blob);

        Assert.Equal(["1", "VET_CallFailed: no binding named f", "VET_ScriptError: Error: no binding named f", "2"], engine.Said);
        Assert.Equal(2, called);
    }

    /// <summary>
    /// Records each script error as text and keeps the bytes of the last result.
    /// </summary>
    class Recorder : LansaNix.Binding.Binder
    {
        public List<string> Errors = new();
        public byte[] Result;
        internal override void ScriptError(ScriptCallErrorType error, string message) => Errors.Add(error + " " + message);
        internal override void SendResult(Exporter exporter) => Result = exporter.GetBytes();
    }

    [Fact]
    public void SkipsAndReportsAnArgumentOfTheWrongType()
    {
        var exporter = new Exporter();
        exporter.Export(5);
        exporter.Export("x");
        byte[] values = exporter.GetBytes();
        // Layout: an 8-byte total length that includes the 12-byte header, a 4-byte argument count
        // of 2, then the exported values.
        byte[] blob = [.. BitConverter.GetBytes(12L + values.Length), .. BitConverter.GetBytes(2), .. values];
        var importer = new Importer(new BlobReader(blob));
        importer.BeginArgumentList();
        // The first argument is the integer 5, so reading it as a string throws; the importer
        // still moves past it and the next read returns VT_String:x.
        var wrong = Assert.Throws<BindingException>(() => importer.Read<string>());
        var recorder = new Recorder();
        bool called = false;
        var invoker = new GenericInvoker(recorder, new Action<string, Value[]>((name, arguments) => called = true));
        IntPtr data = Marshal.AllocHGlobal(blob.Length);
        Marshal.Copy(blob, 0, data, blob.Length);
        // Invoke rejects the blob because its first argument, 5, is not a string, reported as
        // argument 1, so the delegate never runs.
        invoker.Invoke(data, 9);
        Marshal.FreeHGlobal(data);

        Assert.Equal((ScriptCallErrorType.SCE_InvalidArgument, "VT_String:x"), (wrong.Error, Show(importer.Read<Value>())));
        Assert.Equal(["SCE_InvalidArgument Argument 1 is not of type String"], recorder.Errors);
        Assert.False(called);
        var result = new BlobReader(recorder.Result);
        // The result blob starts with the 9 passed to Invoke, followed by a null result.
        Assert.Equal(("VT_Number:9", "VT_Null:"), (Show(result.ReadValue()), Show(result.ReadValue())));
    }
}
