using System;
using Microsoft.Win32;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Commons.Units {
	/// <summary>
	/// Unit of TRegistry and TRegistryKey. The static constructor always runs the Delphi System
	/// unit's class constructor before Initialize.
	/// </summary>
	public sealed class Registry {
		static Registry() {
			TRuntimeHelpersHelper.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			Initialize();
		}
		public static void Initialize() {
		}
	}
}

namespace Commons {
	/// <summary>
	/// A registry key, kept by the framework's registry. Free closes it.
	/// </summary>
	[TUnitName("Commons.Registry")]
	public class TRegistryKey : IDisposable {
		private RegistryKey FKey;

		private TRegistryKey(RegistryKey AKey) {
			this.FKey = AKey;
		}

		/// <summary>
		/// Opens the root key of the hive whose handle is AHandle (0x80000000 and on).
		/// </summary>
		public TRegistryKey(uint AHandle, string AName, bool AWritable, bool AIsRoot)
			: this(RegistryKey.OpenBaseKey((RegistryHive)unchecked((int)AHandle), RegistryView.Default)) {
		}

		/// <summary>
		/// Opens SubKey for writing, creating it when missing.
		/// </summary>
		public TRegistryKey CreateSubKey(string SubKey, bool Volatile) {
			return new TRegistryKey(this.FKey.CreateSubKey(SubKey, RegistryKeyPermissionCheck.ReadWriteSubTree,
				Volatile ? RegistryOptions.Volatile : RegistryOptions.None));
		}

		/// <summary>
		/// The value Name, or DefaultValue when the key has none of that name.
		/// </summary>
		public object GetValue(string Name, object DefaultValue) {
			return this.FKey.GetValue(Name, DefaultValue);
		}

		public void SetValue(string Name, object Value) {
			this.FKey.SetValue(Name, Value);
		}

		public void Free() {
			TObjectHelper.Free(this);
		}

		public void Dispose() {
			this.FKey.Close();
		}
	}
}
