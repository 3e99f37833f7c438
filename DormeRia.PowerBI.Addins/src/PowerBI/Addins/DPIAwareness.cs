/*
 * Scales sizes, points and single values between 96-DPI units and the DPI of a given window.
 * GetSystemDpi averages the horizontal and vertical DPI of a Graphics made from the handle, and
 * GetScalingFactor divides that by 96. Each conversion method fetches the factor again,
 * multiplying to scale up or dividing for the inverse, and truncates results to int. Separate
 * wrappers set or query the process DPI awareness through Shcore and return the last Win32 error.
 * GetPhysicalSize measures a display's diagonal from device capabilities.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace DormeRia.PowerBI.Addins
{
    [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    class DPIAwareness
    {

        #region Unknown

        /// <summary>
        /// Flags for MonitorFromWindow that choose which monitor to return when the window lies on
        /// none.
        /// </summary>
        internal const int MONITORINFOF_PRIMARY = 1;
        internal const int MONITOR_DEFAULTTONEAREST = 2;
        internal const int MONITOR_DEFAULTTONULL = 0;
        internal const int MONITOR_DEFAULTTOPRIMARY = 1;

        // Enum

        public enum DeviceCap
        {
            /// <summary>
            /// Index values for GetDeviceCaps.
            /// </summary>
            VERTRES = 10,
            DESKTOPVERTRES = 117,

            // http://pinvoke.net/default.aspx/gdi32/GetDeviceCaps.html
        }

        /// <summary>
        /// Chooses which DPI GetDpiForMonitor reports; MDT_Default is the effective DPI.
        /// </summary>
        internal enum Monitor_DPI_Type
        {
            MDT_Effective_DPI = 0,
            MDT_Angular_DPI = 1,
            MDT_Raw_DPI = 2,
            MDT_Default = MDT_Effective_DPI
        }

        public enum PROCESS_DPI_AWARENESS
        {
            Process_DPI_Unaware = 0,
            Process_System_DPI_Aware = 1,
            Process_Per_Monitor_DPI_Aware = 2
        }

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDC);


        #endregion


        // Moinitor dpi(windows 8 or later)

        [DllImport("SHCore.dll", SetLastError = true)]
        private static extern bool SetProcessDpiAwareness(PROCESS_DPI_AWARENESS awareness);

        [DllImport("SHCore.dll", SetLastError = true)]
        private static extern void GetProcessDpiAwareness(IntPtr hprocess, out PROCESS_DPI_AWARENESS awareness);

        [DllImport("Shcore.dll", SetLastError = true)]
        private static extern int GetDpiForMonitor(IntPtr hmonitor, Monitor_DPI_Type dpiType, ref uint dpiX, ref uint dpiY);

        [DllImport("User32.dll", SetLastError = true)]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, Int32 dwFlags);

        /// <summary>
        /// Asks for the effective DPI of the monitor holding the process's main window, falling
        /// back to the primary monitor. The result code is not checked, so on failure both outputs
        /// stay 0.
        /// </summary>
        private void GetDpiWindowMonitor(ref int dpiX, ref int dpiY)
        {
            IntPtr hmon = MonitorFromWindow(Process.GetCurrentProcess().MainWindowHandle, MONITOR_DEFAULTTOPRIMARY); uint dpiXint = 0; uint dpiYint = 0;
            GetDpiForMonitor(hmon, Monitor_DPI_Type.MDT_Effective_DPI, ref dpiXint, ref dpiYint); dpiX = (int)dpiXint;
            dpiY = (int)dpiYint;

        }

        // توضیحات http://social.msdn.microsoft.com/Forums/vstudio/en-US/04c8e5d1-f16c-4151-897b-e1849eb85fe7/how-to-fix-getdc-failed
        internal static float GetScalingFactor(IntPtr hWnd)
        {
            // Example: 144 DPI gives 1.5, and 96 DPI gives 1.0.
            return GetSystemDpi(hWnd) / 96.0f;
        }


        internal static Size ConvertSizeUsingDpi(IntPtr hWnd, Size original)
        {
            return ConvertSizeUsingDpi(hWnd, original.Width, original.Height);
        }

        internal static Size ConvertSizeUsingDpi(IntPtr hWnd, int width, int height)
        {
            float dpiScalingFactor = GetScalingFactor(hWnd);
            // Casting truncates: a width of 101 at factor 1.25 gives 126.25 and then 126.
            return new Size(((int)(width * dpiScalingFactor)), ((int)(height * dpiScalingFactor)));
        }


        /// <summary>
        /// Reads the device's horizontal and vertical sizes, releases the DC, and returns the
        /// diagonal by Pythagoras: 300 and 400 give 500.
        /// </summary>
        internal static float GetPhysicalSize(IntPtr hwnd)
        {
            IntPtr hdc = GetDC(hwnd);
            double horsize = GetDeviceCaps(hdc, 4); double verzize = GetDeviceCaps(hdc, 6); ReleaseDC(hwnd, hdc);
            return (float)Math.Sqrt(horsize * horsize + verzize * verzize); // in milimetre
        }




        public static float GetSystemDpi(IntPtr hwnd)
        {
            // Averages the horizontal and vertical values of the window's (or, for a zero handle,
            // the screen's) drawing surface.
            using (Graphics g = Graphics.FromHwnd(hwnd))
            {
                // Example: 96 and 120 give 108.
                return (g.DpiX + g.DpiY) * 0.5f;
            }
        }

        /// <summary>
        /// The bool result is discarded; instead, the caller gets the last Win32 error recorded
        /// after the call.
        /// </summary>
        public static int SetProcessPerMonitorAware()
        {
            SetProcessDpiAwareness(PROCESS_DPI_AWARENESS.Process_Per_Monitor_DPI_Aware);
            return Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// Same pattern: awareness comes back through the out parameter, and the return value is
        /// the last Win32 error.
        /// </summary>
        public static int GetProcessPerMonitorAware(out PROCESS_DPI_AWARENESS awareness)
        {
            GetProcessDpiAwareness(Process.GetCurrentProcess().Handle, out awareness);
            return Marshal.GetLastWin32Error();

        }

        /// <summary>
        /// Scales the caller's point in place; ConvertPointToDpi does the same on a copy and
        /// returns it.
        /// </summary>
        internal static void AdjustPointToDpi(IntPtr hWnd, ref Point pt)
        {
            float dpiScalingFactor = GetScalingFactor(hWnd);

            pt.X = (int)(pt.X * dpiScalingFactor);
            pt.Y = (int)(pt.Y * dpiScalingFactor);
        }

        internal static Point ConvertPointToDpi(IntPtr hWnd, Point pt)
        {
            float dpiScalingFactor = GetScalingFactor(hWnd);

            Point ret = new Point(pt.X, pt.Y);
            ret.X = (int)(ret.X * dpiScalingFactor);
            ret.Y = (int)(ret.Y * dpiScalingFactor);
            return ret;
        }

        /// <summary>
        /// Divides instead of multiplying: 150 at factor 1.5 gives 100.
        /// </summary>
        internal static int ConvertValueToDpiInverse(IntPtr hWnd, int val)
        {
            float dpiScalingFactor = GetScalingFactor(hWnd);
            return (int)(val / dpiScalingFactor);
        }

        internal static int ConvertValueToDpi(IntPtr hWnd, int val)
        {
            float dpiScalingFactor = GetScalingFactor(hWnd);
            return (int)(val * dpiScalingFactor);
        }

        internal static void AdjustSizeToDpi(IntPtr hWnd, ref Size size)
        {
            float dpiScalingFactor = GetScalingFactor(hWnd);

            size.Width = (int)(size.Width * dpiScalingFactor);
            size.Height = (int)(size.Height * dpiScalingFactor);
        }

        /// <summary>
        /// Truncation on both trips can lose a pixel: 101 scaled up at 1.25 becomes 126, and 126
        /// scaled back becomes 100.
        /// </summary>
        internal static void AdjustSizeToDpiInverse(IntPtr hWnd, ref Size size)
        {
            float dpiScalingFactor = GetScalingFactor(hWnd);

            size.Width = (int)(size.Width / dpiScalingFactor);
            size.Height = (int)(size.Height / dpiScalingFactor);
        }
    }
}
