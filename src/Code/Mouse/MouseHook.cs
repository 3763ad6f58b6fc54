using System;
using System.Runtime.InteropServices;

namespace upico.Code.Mouse
{
	/// <summary>
	/// System-wide low-level mouse hook for the left button and the pointer's moves
	/// </summary>
	public class MouseHook : IDisposable
	{
		/// <summary>
		/// Screen coordinates of the pointer
		/// </summary>
		public class MouseHookEventArgs : EventArgs
		{
			public MouseHookEventArgs(int x, int y)
			{
				X = x;
				Y = y;
			}

			public int X { get; private set; }
			public int Y { get; private set; }
		}

		public event EventHandler<MouseHookEventArgs> LeftButtonKeyDown;
		public event EventHandler<MouseHookEventArgs> LeftButtonKeyUp;
		public event EventHandler<MouseHookEventArgs> MouseMove;

		/// <summary>
		/// Kept in a field so the collector leaves the delegate alive while it is hooked
		/// </summary>
		private readonly WinApiWrapper.User32.HookProc proc_;
		private IntPtr hook_;

		/// <summary>
		/// Installs the hook
		/// </summary>
		public MouseHook()
		{
			proc_ = HookCallback;
			hook_ = WinApiWrapper.User32.SetWindowsHookEx((int)WinApiWrapper.Enumerations.HookType.WH_MOUSE_LL, proc_, Marshal.GetHINSTANCE(typeof(MouseHook).Module), 0);
		}

		/// <summary>
		/// Removes the hook; a second call does nothing
		/// </summary>
		public void Dispose()
		{
			if (hook_ != IntPtr.Zero)
				WinApiWrapper.User32.UnhookWindowsHookEx(hook_);
			hook_ = IntPtr.Zero;
		}

		private IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
		{
			if (nCode >= 0)
			{
				// MSLLHOOKSTRUCT starts with the pointer's POINT
				MouseHookEventArgs args = new MouseHookEventArgs(Marshal.ReadInt32(lParam), Marshal.ReadInt32(lParam, 4));
				EventHandler<MouseHookEventArgs> handler = null;
				switch ((WinApiWrapper.Enumerations.Messages)(int)wParam)
				{
					case WinApiWrapper.Enumerations.Messages.WM_LBUTTONDOWN: handler = LeftButtonKeyDown; break;
					case WinApiWrapper.Enumerations.Messages.WM_LBUTTONUP: handler = LeftButtonKeyUp; break;
					case WinApiWrapper.Enumerations.Messages.WM_MOUSEMOVE: handler = MouseMove; break;
				}
				if (handler != null)
					handler(this, args);
			}
			return WinApiWrapper.User32.CallNextHookEx(hook_, nCode, wParam, lParam);
		}
	}
}
