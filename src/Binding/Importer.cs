using System;
using System.Collections.Generic;
using LansaNix.Mobile;
using LansaNix.Mobile.Binding;

namespace LansaNix.Binding
{
    /// <summary>
    /// Reads an argument list: its size, its value count, then the values.
    /// </summary>
    class Importer
    {
        private static Dictionary<Type, Value.ValueType> Types = new Dictionary<Type, Value.ValueType>
        {
            { typeof(bool), Value.ValueType.VT_Boolean },
            { typeof(int), Value.ValueType.VT_Integer },
            { typeof(double), Value.ValueType.VT_Number },
            { typeof(string), Value.ValueType.VT_String },
        };

        private BlobReader Reader;

        internal Importer(BlobReader reader)
        {
            Reader = reader;
        }

        /// <summary>
        /// Returns the number of values that follow.
        /// </summary>
        internal int BeginArgumentList()
        {
            Reader.ReadInt64();
            return Reader.ReadInt32();
        }

        internal Value[] ReadArguments()
        {
            Value[] values = new Value[BeginArgumentList()];
            for (int i = 0; i < values.Length; ++i)
            {
                values[i] = Reader.ReadValue();
            }
            return values;
        }

        /// <summary>
        /// Reads the next value as a Value, or as the content of type T. A value of another type is
        /// skipped, so the next read starts at the next argument, and BindingException is thrown
        /// with {0} in its message for the argument's number.
        /// </summary>
        internal T Read<T>()
        {
            if (typeof(T) == typeof(Value))
            {
                return (T)(object)Reader.ReadValue();
            }
            if (Reader.PeekType() != Types[typeof(T)])
            {
                Reader.ReadValue();
                throw new BindingException(ScriptCallErrorType.SCE_InvalidArgument, "Argument {0} is not of type " + typeof(T).Name);
            }
            return (T)Reader.ReadValue().Content;
        }
    }
}
