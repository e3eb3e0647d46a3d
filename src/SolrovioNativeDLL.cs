/*
 * Holds the native library name as one shared internal constant.
 */
using System;

namespace LansaNix
{
    class SolrovioNativeDLL
    {
        internal const String Name = "SolrovioAndroidNative";
    }

}
