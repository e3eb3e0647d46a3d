/*
 * Raises a named event on a view with one to eight typed arguments. Each overload gets an exporter
 * from the view's binder, exports the arguments in parameter order and then passes the argument
 * count, the exporter's byte count and its bytes to the raw binder's RawEvent.
 */
using LansaNix.Binding;

namespace LansaNix.Mobile.Binding
{
    public static class ViewExtensions
    {

        /// <summary>
        /// The literal 1 passed to RawEvent must equal the number of Export calls above it, so
        /// adding or removing an export means changing that count too.
        /// </summary>
        public static void TriggerEvent<T1>(this View view, string name, T1 argument1)
        {
            var exporter = view.Binder.GetExporter();
            exporter.Export(argument1);
            // The byte count and bytes are read only after every argument is exported, so they
            // cover the whole encoded argument list.
            view.Binder.RawBinder.RawEvent(name, 1, exporter.GetBytesCount(), exporter.GetBytes());
        }

        /// <summary>
        /// Arguments are encoded in parameter order: argument1 goes first, so swapping two Export
        /// lines swaps their positions in the byte stream.
        /// </summary>
        public static void TriggerEvent<T1, T2>(this View view, string name, T1 argument1, T2 argument2)
        {
            var exporter = view.Binder.GetExporter();
            exporter.Export(argument1);
            exporter.Export(argument2);

            view.Binder.RawBinder.RawEvent(name, 2, exporter.GetBytesCount(), exporter.GetBytes());
        }

        /// <summary>
        /// Each overload repeats the same three steps: get the exporter, export every argument in
        /// order, and send the count matching its arity.
        /// </summary>
        public static void TriggerEvent<T1, T2, T3>(this View view, string name, T1 argument1, T2 argument2, T3 argument3)
        {
            var exporter = view.Binder.GetExporter();
            exporter.Export(argument1);
            exporter.Export(argument2);
            exporter.Export(argument3);

            view.Binder.RawBinder.RawEvent(name, 3, exporter.GetBytesCount(), exporter.GetBytes());
        }

        public static void TriggerEvent<T1, T2, T3, T4>(this View view, string name, T1 argument1, T2 argument2, T3 argument3, T4 argument4)
        {
            var exporter = view.Binder.GetExporter();
            exporter.Export(argument1);
            exporter.Export(argument2);
            exporter.Export(argument3);
            exporter.Export(argument4);

            view.Binder.RawBinder.RawEvent(name, 4, exporter.GetBytesCount(), exporter.GetBytes());
        }

        public static void TriggerEvent<T1, T2, T3, T4, T5>(this View view, string name, T1 argument1, T2 argument2, T3 argument3, T4 argument4, T5 argument5)
        {
            var exporter = view.Binder.GetExporter();
            exporter.Export(argument1);
            exporter.Export(argument2);
            exporter.Export(argument3);
            exporter.Export(argument4);
            exporter.Export(argument5);

            view.Binder.RawBinder.RawEvent(name, 5, exporter.GetBytesCount(), exporter.GetBytes());
        }

        public static void TriggerEvent<T1, T2, T3, T4, T5, T6>(this View view, string name, T1 argument1, T2 argument2, T3 argument3, T4 argument4, T5 argument5, T6 argument6)
        {
            var exporter = view.Binder.GetExporter();
            exporter.Export(argument1);
            exporter.Export(argument2);
            exporter.Export(argument3);
            exporter.Export(argument4);
            exporter.Export(argument5);
            exporter.Export(argument6);

            view.Binder.RawBinder.RawEvent(name, 6, exporter.GetBytesCount(), exporter.GetBytes());
        }

        /// <summary>
        /// Generic type arguments decide how each value is exported, so a value passed as its
        /// declared type T is exported as that type.
        /// </summary>
        public static void TriggerEvent<T1, T2, T3, T4, T5, T6, T7>(this View view, string name, T1 argument1, T2 argument2, T3 argument3, T4 argument4, T5 argument5, T6 argument6, T7 argument7)
        {
            var exporter = view.Binder.GetExporter();
            exporter.Export(argument1);
            exporter.Export(argument2);
            exporter.Export(argument3);
            exporter.Export(argument4);
            exporter.Export(argument5);
            exporter.Export(argument6);
            exporter.Export(argument7);

            view.Binder.RawBinder.RawEvent(name, 7, exporter.GetBytesCount(), exporter.GetBytes());
        }

        /// <summary>
        /// Eight is the most arguments any overload here accepts; the count literal 8 in RawEvent
        /// matches the eight Export calls.
        /// </summary>
        public static void TriggerEvent<T1, T2, T3, T4, T5, T6, T7, T8>(this View view, string name, T1 argument1, T2 argument2, T3 argument3, T4 argument4, T5 argument5, T6 argument6, T7 argument7, T8 argument8)
        {
            var exporter = view.Binder.GetExporter();
            exporter.Export(argument1);
            exporter.Export(argument2);
            exporter.Export(argument3);
            exporter.Export(argument4);
            exporter.Export(argument5);
            exporter.Export(argument6);
            exporter.Export(argument7);
            exporter.Export(argument8);

            view.Binder.RawBinder.RawEvent(name, 8, exporter.GetBytesCount(), exporter.GetBytes());
        }
    }
}
