/*
 * Width and height pair for COM interop, each marshalled as a 4-byte signed integer.
 */
using System.Runtime.InteropServices;

namespace PELMEDEX.Windows.Forms.Html.InteropSupport
{
    [ComVisible(true)]
    public struct tagSIZE
    {
        [MarshalAs(UnmanagedType.I4)]
        public int cx;

        [MarshalAs(UnmanagedType.I4)]
        public int cy;
    }
}
