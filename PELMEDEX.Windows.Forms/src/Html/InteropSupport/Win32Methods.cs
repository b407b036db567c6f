/*
 * Declares platform calls into kernel32, user32 and ole32 to lock and size global memory handles,
 * read a window's client rectangle, wrap global memory in a COM IStream and get it back, and
 * register or revoke an OLE drop target on a window. It also declares a rectangle struct of four
 * 32-bit integers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using PELMEDEX.Windows.Forms.Html.Interfaces;

namespace PELMEDEX.Windows.Forms.Html.InteropSupport
{
    public class Win32Methods
    {
        #region DllImports

        /// <summary>
        /// HandleRef keeps the owning object alive until the call returns, and SetLastError lets
        /// callers read the Win32 error through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr GlobalLock(HandleRef handle);

        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GlobalUnlock(HandleRef handle);

        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GlobalSize(HandleRef handle);  
        
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool GetClientRect(IntPtr hWnd, [In, Out] RECT rect);

        /// <summary>
        /// With PreserveSig = false, a failing HRESULT throws instead of being returned; a nonzero
        /// fDeleteOnRelease frees the HGlobal when the stream is released.
        /// </summary>
        [DllImport("ole32.dll", PreserveSig = false)]
        public static extern void CreateStreamOnHGlobal([In] IntPtr hGlobal, [In] int
        fDeleteOnRelease, out IStream pStream);

        [DllImport("ole32.dll", PreserveSig = false)]
        public static extern void GetHGlobalFromStream(IStream pStream,out IntPtr pHGlobal);

        /// <summary>
        /// Returns the raw HRESULT, so callers must check it themselves.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern int RegisterDragDrop(IntPtr hwnd, IDropTarget pDropTarget);

        [DllImport("ole32.dll")]
        public static extern int RevokeDragDrop(IntPtr hwnd);

        #endregion

        #region Unused DllImports
        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool GlobalUnlock(IntPtr handle);
        #endregion
        
    }
    #region Structures
    [ComVisible(true)]
    public struct tagRECT
    {
        /// <summary>
        /// I4 fixes each field at 32 bits, and the field order Left, Top, Right, Bottom matches the
        /// Win32 RECT layout.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] 
        public int Left;
        [MarshalAs(UnmanagedType.I4)] 
        public int Top;

        [MarshalAs(UnmanagedType.I4)] 
        public int Right;
        [MarshalAs(UnmanagedType.I4)] 
        public int Bottom;
        public tagRECT(int left_, int top_, int right_, int bottom_) 
        {
            Left = left_; Top = top_; Right = right_; Bottom = bottom_;
        }
    }

    #endregion

    
}
