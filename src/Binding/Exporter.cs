/*
 * Serializes C# values into the tag-and-content layout that BlobReader reads. Export hands any
 * value to Write, which picks a tag from the value's runtime type and appends the tag and content
 * to one MemoryStream. GetBytesCount and GetBytes then pass the accumulated bytes to
 * Binder.SendResult. Values are appended in call order, so Invoker's exports put the call id
 * before the result.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using LansaNix.Mobile.Binding;

namespace LansaNix.Binding
{
    /// <summary>
    /// Writes values in the blob format the engine reads: a tag byte per value, then its content.
    /// </summary>
    class Exporter
    {
        private MemoryStream Stream = new MemoryStream();
        private BinaryWriter Writer;

        internal Exporter()
        {
            Writer = new BinaryWriter(Stream, Encoding.UTF8);
        }

        /// <summary>
        /// Takes null, bool, int, double, string, a Value, or an array or list of these.
        /// </summary>
        internal void Export<T>(T value)
        {
            // T is boxed to object, so the runtime type picks the tag, not T; Export<object>(5)
            // still writes VT_Integer.
            Write(value);
        }

        private void Write(object value)
        {
            if (value is Value)
            {
                // A Value is unwrapped to its Content, and a Value[] content falls into the IList
                // branch, which unwraps each element in turn.
                value = ((Value)value).Content;
            }

            if (value == null)
            {
                Writer.Write((byte)Value.ValueType.VT_Null);
            }
            else if (value is bool)
            {
                Writer.Write((byte)Value.ValueType.VT_Boolean);
                // BinaryWriter writes a bool as one byte, 1 or 0, which BlobReader reads back with
                // its nonzero test.
                Writer.Write((bool)value);
            }
            else if (value is int)
            {
                Writer.Write((byte)Value.ValueType.VT_Integer);
                Writer.Write((int)value);
            }
            else if (value is double)
            {
                Writer.Write((byte)Value.ValueType.VT_Number);
                Writer.Write((double)value);
            }
            else if (value is string)
            {
                // The length is in bytes, not chars: "é" is one char but writes a length of 2.
                byte[] bytes = Encoding.UTF8.GetBytes((string)value);
                Writer.Write((byte)Value.ValueType.VT_String);
                Writer.Write(bytes.Length);
                Writer.Write(bytes);
            }
            else if (value is IList)
            {
                IList list = (IList)value;
                Writer.Write((byte)Value.ValueType.VT_Array);
                Writer.Write(list.Count);
                foreach (object item in list)
                {
                    Write(item);
                }
            }
            else
            {
                // Types with no branch throw here, for example long or float, since only exact int
                // and double match.
                throw new ArgumentException("A value of type " + value.GetType() + " cannot be passed to a script");
            }
        }

        internal uint GetBytesCount()
        {
            // Length is the total of everything written so far, which RawResult receives together
            // with the GetBytes copy.
            return (uint)Stream.Length;
        }

        internal byte[] GetBytes()
        {
            return Stream.ToArray();
        }
    }
}
