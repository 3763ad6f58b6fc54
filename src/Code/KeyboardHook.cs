using System;
using System.Windows.Forms;

namespace upico.Code
{
	/// <summary>
	/// Modifiers of a hotkey, as RegisterHotKey takes them
	/// </summary>
	[Flags]
	public enum ModifierKeys : uint
	{
		Alt = 1,
		Control = 2,
		Shift = 4,
		Win = 8
	}

	/// <summary>
	/// Data of the KeyPressed event
	/// </summary>
	public class KeyPressedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// One system-wide hotkey, received by a hidden window
	/// </summary>
	public class KeyboardHook : NativeWindow
	{
		/// <summary>
		/// Raised when the registered key combination is pressed
		/// </summary>
		public event EventHandler<KeyPressedEventArgs> KeyPressed;

		public KeyboardHook()
		{
			CreateParams cp = new CreateParams();
			cp.Caption = String.Empty;
			CreateHandle(cp);
		}

		/// <summary>
		/// Registers the key combination; throws when the system refuses it
		/// </summary>
		public void RegisterHotKey(ModifierKeys modifier, Keys key)
		{
			if (!WinApiWrapper.User32.RegisterHotKey(Handle, 1, (uint)modifier, (uint)key))
				throw new InvalidOperationException("Couldn't register the hotkey");
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == (int)WinApiWrapper.Enumerations.Messages.WM_HOTKEY && KeyPressed != null)
				KeyPressed(this, new KeyPressedEventArgs());
			base.WndProc(ref m);
		}
	}
}
