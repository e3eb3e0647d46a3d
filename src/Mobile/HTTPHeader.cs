/*
 * Holds one HTTP header as a field name and its content; the view listener fills these from pairs
 * of native strings when a page finishes loading.
 */
using System.Runtime.InteropServices;

namespace LansaNix.Mobile
{
[StructLayout(LayoutKind.Sequential, Size = 1)]
public struct HTTPHeader
{
    string _field;
    public string Field
    {
        set
        {
            _field = value;
        }
        get
        {
            return _field;
        }
    }
    string _content;
    public string Content
    {
        set
        {
            _content = value;
        }
        get
        {
            return _content;
        }
    }
}

}
