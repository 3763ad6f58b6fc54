/*
 * Declares the native user32 and gdi32 entry points and the message, hit-test and hook constants
 * used elsewhere in the program. KeyboardHook registers its hotkey through User32 and compares
 * incoming messages with Messages. MouseHook installs, chains and removes its hook through User32,
 * using HookType to choose the hook and Messages to pick which event to raise.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace upico.Code
{
	/// <summary>
	/// Windows API functions and constants that the widget and its hooks use
	/// </summary>
	public static class WinApiWrapper
	{
		public static class User32
		{
			[StructLayout(LayoutKind.Sequential)]
			public struct RECT
			{
				/// <summary>
				/// Sequential layout keeps these four ints in the order the native RECT uses, so
				/// GetWindowRect fills them by position; reordering them would swap the edges.
				/// </summary>
				public int Left;
				public int Top;
				public int Right;
				public int Bottom;

				/// <summary>
				/// Derived from the edges rather than stored, e.g. Left 10 and Right 110 give a
				/// Width of 100; a rectangle with Right below Left yields a negative value.
				/// </summary>
				public int Width { get { return Right - Left; } }
				public int Height { get { return Bottom - Top; } }
			}

			/// <summary>
			/// Low-level mouse hook procedure
			/// </summary>
			public delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

			[DllImport("user32.dll")]
			public static extern bool ReleaseCapture();

			[DllImport("user32.dll")]
			public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

			[DllImport("user32.dll")]
			public static extern IntPtr GetForegroundWindow();

			[DllImport("user32.dll")]
			public static extern IntPtr GetDesktopWindow();

			[DllImport("user32.dll")]
			public static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

			[DllImport("user32.dll")]
			public static extern IntPtr GetWindowDC(IntPtr hWnd);

			[DllImport("user32.dll")]
			public static extern int ReleaseDC(IntPtr hWnd, IntPtr hdc);

			/// <summary>
			/// SetLastError lets a caller read the failure reason with Marshal.GetLastWin32Error
			/// after a false return, such as when another window already holds the same key
			/// combination.
			/// </summary>
			[DllImport("user32.dll", SetLastError = true)]
			public static extern bool RegisterHotKey(IntPtr hWnd, int id, uint modifiers, uint vk);

			/// <summary>
			/// With SetLastError set, a zero handle returned here can be explained the same way
			/// through Marshal.GetLastWin32Error.
			/// </summary>
			[DllImport("user32.dll", SetLastError = true)]
			public static extern IntPtr SetWindowsHookEx(int idHook, HookProc proc, IntPtr hMod, uint threadId);

			[DllImport("user32.dll")]
			public static extern bool UnhookWindowsHookEx(IntPtr hook);

			[DllImport("user32.dll")]
			public static extern IntPtr CallNextHookEx(IntPtr hook, int nCode, IntPtr wParam, IntPtr lParam);
		}

		public static class GDI32
		{
			[DllImport("gdi32.dll")]
			public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

			[DllImport("gdi32.dll")]
			public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int width, int height);

			[DllImport("gdi32.dll")]
			public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

			/// <summary>
			/// The raster operation is passed as System.Drawing's CopyPixelOperation, whose values
			/// are the native raster-operation codes, so no separate constant table is needed.
			/// </summary>
			[DllImport("gdi32.dll")]
			public static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, CopyPixelOperation rop);

			[DllImport("gdi32.dll")]
			public static extern bool DeleteDC(IntPtr hdc);

			[DllImport("gdi32.dll")]
			public static extern bool DeleteObject(IntPtr obj);
		}

		public static class Enumerations
		{
			/// <summary>
			/// KeyboardHook casts these values to int to compare them with Message.Msg, and
			/// MouseHook casts the hook's wParam to this enum; any value not listed here matches no
			/// case.
			/// </summary>
			public enum Messages
			{
				WM_NCLBUTTONDOWN = 0xA1,
				WM_MOUSEMOVE = 0x200,
				WM_LBUTTONDOWN = 0x201,
				WM_LBUTTONUP = 0x202,
				WM_HOTKEY = 0x312
			}

			public enum HitTest
			{
				HTCAPTION = 2
			}

			public enum HookType
			{
				/// <summary>
				/// MouseHook's constructor passes this value to SetWindowsHookEx to install a
				/// system-wide low-level mouse hook.
				/// </summary>
				WH_MOUSE_LL = 14
			}
		}
	}
}
