using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
	/// <summary>
	/// Declares a class to hold keys and values of registry for Datapage+, and provide
	/// methods to read or write data from registry.
	/// </summary>
	public class DPReg
	{
		/// <summary>
		/// Root of every value this class touches. All paths below it live under HKEY_CURRENT_USER,
		/// so settings are kept per user.
		/// </summary>
		public static readonly string MainKeyInReg = @"Software\RalraNor\Datapage+";

		/// <summary>
		/// If a key does not exist in registry, system creates it first and then stores the value.
		/// </summary>
		/// <param name="key">string - the key stored in registry.</param>
		/// <param name="valule">object - the value associated with the key.</param>
		public static void SetRegValue(string key, object valule)
		{
			// CreateSubKey creates every missing key along the path, so a write never fails for
			// want of a parent key.
			RegistryKey regKey = Registry.CurrentUser.CreateSubKey(MainKeyInReg);
			regKey.SetValue(key, valule);
			regKey.Close();
		}

		/// <summary>
		/// Sets the registry value.
		/// </summary>
		/// <param name="subKey">The sub key.</param>
		/// <param name="key">The key.</param>
		/// <param name="valule">The valule.</param>
		public static void SetRegValue(string subKey, string key, object valule)
		{
			// subKey is appended after a backslash, so it names a key below MainKeyInReg.
			RegistryKey regKey = Registry.CurrentUser.CreateSubKey(MainKeyInReg + "\\" + subKey);
			regKey.SetValue(key, valule);
			regKey.Close();
		}

		/// <summary>
		/// Sets the registry value.
		/// </summary>
		/// <param name="subKey">The sub key.</param>
		/// <param name="key">The key.</param>
		/// <param name="valule">The valule.</param>
		/// <param name="kind">Data type of value.</param>
		public static void SetRegValue(string subKey, string key, object valule, RegistryValueKind kind)
		{
			RegistryKey regKey = Registry.CurrentUser.CreateSubKey(MainKeyInReg + "\\" + subKey);
			regKey.SetValue(key, valule, kind);
			regKey.Close();
		}

		/// <summary>
		/// Gets the registry value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		public static object GetRegValue(string key)
		{
			// Returns null both when the key is absent and when the value is absent, so callers
			// cannot tell the two apart.
			using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(MainKeyInReg))
			{
				if (regKey == null)
					return null;
				return regKey.GetValue(key);
			}
		}

		/// <summary>
		/// Gets the registry value.
		/// </summary>
		/// <param name="subKey">The sub key.</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		public static object GetRegValue(string subKey, string key)
		{
			using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(MainKeyInReg + "\\" + subKey))
			{
				if (regKey == null)
					return null;
				return regKey.GetValue(key);
			}
		}

		/// <summary>
		/// Delete key in registry.
		/// </summary>
		/// <param name="subKey">Sub key in registry.</param>
		/// <param name="key">Registry key to be deleted.</param>
		public static void DeleteRegValue(string subKey, string key)
		{
			// Opened writable because DeleteValue needs write access.
			RegistryKey regKeySysName = Registry.CurrentUser.OpenSubKey(MainKeyInReg + "\\" + subKey, true);
			if (regKeySysName == null)
			{
				return;
			}
			// DeleteValue(string) throws when the value is absent, so it is looked up first.
			if (IsRegeditKeyExit(regKeySysName, key))
				regKeySysName.DeleteValue(key);
			regKeySysName.Close();
		}

		/// <summary>
		/// Determines whether [is regedit key exit] [the specified reg key].
		/// </summary>
		/// <param name="regKey">The reg key.</param>
		/// <param name="key">The key.</param>
		/// <returns>
		/// 	<c>true</c> if [is regedit key exit] [the specified reg key]; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsRegeditKeyExit(RegistryKey regKey, string key)
		{
			string[] SubKeyNames = regKey.GetValueNames();
			foreach (string subKey in SubKeyNames)
			{
				if (subKey == key)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Determines whether [is regedit item exist] [the specified reg key].
		/// </summary>
		/// <param name="regKey">The reg key.</param>
		/// <param name="key">The key.</param>
		/// <returns>
		/// 	<c>true</c> if [is regedit item exist] [the specified reg key]; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsRegeditItemExist(RegistryKey regKey, string key)
		{
			string[] SubKeyNames = regKey.GetSubKeyNames();

			foreach (string subKey in SubKeyNames)
			{
				if (subKey == key)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the param value.
		/// </summary>
		/// <param name="subKey">The sub key.</param>
		/// <param name="paramName">Name of the param.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns></returns>
		public static object GetParamValue(string subKey, string paramName, object defaultValue)
		{
			// A stored value always wins, whatever its type. The default is used only when
			// GetRegValue returns null.
			object paramValue = GetRegValue(subKey, paramName);
			if (paramValue == null)
				paramValue = defaultValue;
			return paramValue;
		}

		/// <summary>
		/// Gets the param values.
		/// </summary>
		/// <param name="subKey">The sub key.</param>
		/// <param name="paramName">Name of the param.</param>
		/// <param name="defaultValues">The default values.</param>
		/// <returns></returns>
		public static List<object> GetParamValues(string subKey, string paramName, List<object> defaultValues)
		{
			List<object> lstParams = new List<object>();
			object paramValue = GetRegValue(subKey, paramName);
			// When nothing is stored, the caller's own list is returned, not a copy.
			if (paramValue == null)
				lstParams = defaultValues;
			else
			{
				// The stored value must be a string. A value of another registry type makes this
				// cast throw.
				string strParamValue = (string)paramValue;
				// Items stay strings and are not trimmed. "a,,b" gives three items, the middle one
				// empty.
				string[] strParamValues = strParamValue.Split(new char[1] { ',' });

				foreach (string item in strParamValues)
				{
					lstParams.Add(item);
				}
			}
			return lstParams;
		}
	}
}
