/*
 * Turns the byte array the engine hands over into Value objects. One MemoryStream over the buffer
 * backs a little-endian BinaryReader, so every read moves one shared position. PeekType reports
 * the next tag byte without consuming it, and ReadValue then reads that same tag followed by the
 * content it implies, recursing for arrays.
 */
using System;
using System.IO;
using System.Text;
using LansaNix.Mobile;
using LansaNix.Mobile.Binding;

namespace LansaNix.Binding
{
    /// <summary>
    /// Reads the little-endian blob of script values that the engine hands over.
    /// </summary>
    class BlobReader
    {
        private MemoryStream Stream;
        private BinaryReader Reader;

        internal BlobReader(byte[] buffer)
        {
            Stream = new MemoryStream(buffer);
            Reader = new BinaryReader(Stream, Encoding.UTF8);
        }

        internal long ReadInt64()
        {
            return Reader.ReadInt64();
        }

        internal int ReadInt32()
        {
            return Reader.ReadInt32();
        }

        /// <summary>
        /// The type of the next value, read without moving past it.
        /// </summary>
        internal Value.ValueType PeekType()
        {
            using (new StreamLookAhead(Stream))
            {
                return (Value.ValueType)Reader.ReadByte();
            }
        }

        internal Value ReadValue()
        {
            Value.ValueType type = (Value.ValueType)Reader.ReadByte();
            switch (type)
            {
                case Value.ValueType.VT_Null:
                    return new Value(type, null);
                case Value.ValueType.VT_Boolean:
                    // Any nonzero byte counts as true, so both 1 and 255 read as true.
                    return new Value(type, Reader.ReadByte() != 0);
                case Value.ValueType.VT_Integer:
                    return new Value(type, Reader.ReadInt32());
                case Value.ValueType.VT_Number:
                    return new Value(type, Reader.ReadDouble());
                case Value.ValueType.VT_String:
                    // A string is an Int32 byte count followed by that many UTF-8 bytes, so "hi"
                    // is tag 4 (the enum's fifth member), then 2, then two bytes.
                    return new Value(type, Encoding.UTF8.GetString(Reader.ReadBytes(Reader.ReadInt32())));
                case Value.ValueType.VT_Array:
                    // An array is an Int32 element count followed by that many complete values,
                    // each of which may itself be an array.
                    Value[] values = new Value[Reader.ReadInt32()];
                    for (int i = 0; i < values.Length; ++i)
                    {
                        values[i] = ReadValue();
                    }
                    return new Value(type, values);
                default:
                    // The tag byte has already been consumed when this throws, so the stream now
                    // sits just past it.
                    throw new BindingException(ScriptCallErrorType.SCE_InvalidArgument, "Argument {0} has an unknown type " + (int)type);
            }
        }
    }
}
