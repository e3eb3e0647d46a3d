/*
 * Copies a native argument block into managed memory and decodes it into Value entries through the
 * binding importer, keeping the raw pointer for internal use.
 */
using System;
using System.Runtime.InteropServices;
using LansaNix.Binding;

namespace LansaNix.Mobile.Binding
{
    public class CallbackArguments
    {
        internal CallbackArguments(IntPtr data)
        {
            m_Data = data;

            // The first eight bytes hold the block's byte length, and the copy below includes
            // them.
            int size = (int)Marshal.ReadInt64(data);

            byte[] buffer = new byte[size];
            Marshal.Copy(data, buffer, 0, size);
            BlobReader reader = new BlobReader(buffer);
            Importer importer = new Importer(reader);
            Arguments = importer.ReadArguments();
        }

        public Value[] Arguments;

        internal IntPtr Data { get { return m_Data; } }

        IntPtr m_Data;
    }
}
