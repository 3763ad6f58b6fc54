using System;
using Microsoft.Win32;

namespace upico.Code
{
	/// <summary>
	/// Keeps the settings and the autorun entry in HKEY_CURRENT_USER
	/// </summary>
	public static class RegistryHelper
	{
		private const String SettingsKey = @"Software\upico";
		private const String AutorunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
		private const String AutorunName = "upico";

		/// <summary>
		/// True when the settings record exists
		/// </summary>
		public static bool HaveRegistryRecord()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
			{
				return key != null;
			}
		}

		/// <summary>
		/// Creates the settings record with the default settings
		/// </summary>
		public static bool AddRegistryRecord()
		{
			return SaveUserInformationToRegistry(new ConfigData(String.Empty, String.Empty, true, true, true, 10, 10));
		}

		/// <summary>
		/// Reads the settings record; false when it can't be read
		/// </summary>
		public static bool LoadUserInformationFromRegistry(out ConfigData data)
		{
			data = null;
			try
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
				{
					data = new ConfigData((String)key.GetValue("Email"), (String)key.GetValue("Password"),
						Convert.ToBoolean(key.GetValue("UseAutorun")), Convert.ToBoolean(key.GetValue("LoadToLastSessionAlbum")),
						Convert.ToBoolean(key.GetValue("Reserved")), Convert.ToInt32(key.GetValue("Left")), Convert.ToInt32(key.GetValue("Top")));
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Writes the settings record
		/// </summary>
		public static bool SaveUserInformationToRegistry(ConfigData data)
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
				{
					key.SetValue("Email", data.Email);
					key.SetValue("Password", data.Password);
					key.SetValue("UseAutorun", data.UseAutorun);
					key.SetValue("LoadToLastSessionAlbum", data.LoadToLastSessionAlbum);
					key.SetValue("Reserved", data.Reserved);
					key.SetValue("Left", data.Left);
					key.SetValue("Top", data.Top);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Adds the program to the autorun list; true on success
		/// </summary>
		public static bool AddToAutorun(String path)
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AutorunKey))
				{
					key.SetValue(AutorunName, path);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Removes the program from the autorun list
		/// </summary>
		public static void RemoveFromAutorun()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AutorunKey))
			{
				key.DeleteValue(AutorunName, false);
			}
		}
	}
}
