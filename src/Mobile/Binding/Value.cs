namespace LansaNix.Mobile.Binding
{
    /// <summary>
    /// One value passed between C# and a page's script.
    /// </summary>
    public class Value
    {
        /// <summary>
        /// Each type's number is its tag in the binding blob.
        /// </summary>
        public enum ValueType
        {
            VT_Null,
            VT_Boolean,
            VT_Integer,
            VT_Number,
            VT_String,
            VT_Array
        }

        /// <summary>
        /// content is null, a bool, an int, a double, a string or a Value[], as type says.
        /// </summary>
        public Value(ValueType type, object content)
        {
            Type = type;
            Content = content;
        }

        public readonly ValueType Type;

        public readonly object Content;
    }
}
