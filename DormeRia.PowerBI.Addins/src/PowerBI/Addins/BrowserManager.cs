/*
 * Hosts a Chromium-based browser control inside a running PowerPoint slide show. BeginSlideShow
 * holds a lock shared by every instance while it records the show's name and current slide index
 * and sets InSlideShow. It then passes the slide show window to InternalBeginSlideShow, which
 * creates the browser and reparents its window into that slide show window through SetParent.
 * Helpers gather a slide's shapes and turn a native window rectangle into a Rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;   // Needed for Message class
using Microsoft.Office.Interop.PowerPoint;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace DormeRia.PowerBI.Addins
{
    public class BrowserManager
    {
        /// <summary>
        /// Static, so every BrowserManager instance serializes BeginSlideShow on this same lock.
        /// </summary>
        private static readonly object protection = new object();
        const int WM_PAINT = 0x000F;
        const int WH_GETMESSAGE = 3;
        const Int32 PM_NOREMOVE = 0x0000; // messages are not removed from the queue after processing by PeekMessage.

        /// <summary>
        /// Sequential layout lets the native call fill the four ints in declaration order.
        /// </summary>
        struct RECT
        {
            public int X;
            public int Y;
            public int Width;
            public int Height;
        }

        #region fields

        private int _calculatedSlideIdx;
        private string _slideShowName;
        private CefWebBrowser _webBrowser;
        private IntPtr _slideShowWindowsHandle;
        /// <summary>
        /// Signature of a hook procedure that can be handed to SetWindowsHookEx and passed along
        /// with CallNextHookEx.
        /// </summary>
        private delegate int GetMessageProc(int code, IntPtr wParam, ref System.Windows.Forms.Message lParam);


        #endregion

        #region dll imports

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool GetWindowRect(IntPtr hWnd, ref RECT Rect);

        /// <summary>
        /// Passing 0 as the class name makes the search match on the window caption alone.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        static extern IntPtr FindWindowByCaption(Int32 ZeroOnly, string lpWindowName);
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr SetWindowsHookEx(int idHook, GetMessageProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int CallNextHookEx(IntPtr hHook, int nCode, System.IntPtr wParam, ref System.Windows.Forms.Message lParam);

        [DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetModuleHandle(string lpModuleName);
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        #endregion

        /// <summary>
        /// Set to true before the browser is created, and reset to false if anything in
        /// BeginSlideShow throws.
        /// </summary>
        public bool InSlideShow { get; private set; }
        public Microsoft.Office.Interop.PowerPoint.Application PPTApplication { get; set; }

        public void BeginSlideShow(Microsoft.Office.Interop.PowerPoint.SlideShowWindow Wn)
        {
            lock (protection)
            {
                // Any exception from the slide show view or from creating the browser is
                // swallowed, and the show is then not taken as begun.
                try
                {
                    _slideShowName = Wn.View.SlideShowName;
                    _calculatedSlideIdx = Wn.View.Slide.SlideIndex;
                    InSlideShow = true;

                    ShrinkPlaceholderImages();
                    InternalBeginSlideShow(Wn);

                }
                catch (Exception)
                {
                    InSlideShow = false;
                }

            }

        }
        /// <summary>
        /// Creates the browser at the origin with a fixed 900 by 800 size and a start address, then
        /// makes it a child of the slide show window so it is drawn inside the show. Reading Handle
        /// creates the control's native window if it does not exist yet.
        /// </summary>
        private void InternalBeginSlideShow(Microsoft.Office.Interop.PowerPoint.SlideShowWindow Wn)
        {
            _slideShowWindowsHandle = (IntPtr)Wn.HWND;

            _webBrowser = new CefWebBrowser();
            _webBrowser.Location = new Point(0, 0);
            _webBrowser.Size = new Size(900, 800);
            _webBrowser.StartUrl = "http://www.powerbi.com";
            IntPtr hSlideShow = _slideShowWindowsHandle;
            SetParent(_webBrowser.Handle, hSlideShow);

        }
        private void ShrinkPlaceholderImages()
        {
        }
        /// <summary>
        /// Returns every shape on the slide whatever its type, or an empty list when the slide is
        /// null.
        /// </summary>
        private List<Microsoft.Office.Interop.PowerPoint.Shape> GetBrowserTabPlaceholders(Slide slide)
        {
            List<Shape> imageSlidesList = new List<Shape>();
            if (slide != null)
            {
                imageSlidesList = new List<Shape>();
                foreach (Shape shape in slide.Shapes)
                {
                    var shapeType = shape.Type;
                    imageSlidesList.Add(shape);
                }
            }
            return imageSlidesList;
        }
        /// <summary>
        /// Takes the handle as an int and throws when the native call reports failure.
        /// </summary>
        private static Rectangle GetWindowRect(int hWnd)
        {
            var r = new RECT();
            if (!GetWindowRect(new IntPtr(hWnd), ref r)) throw new Exception("GetWindowRect failed");
            // The native call fills right and bottom into the last two fields.
            return Rectangle.FromLTRB(r.X, r.Y, r.Width, r.Height);
        }
    }
}
