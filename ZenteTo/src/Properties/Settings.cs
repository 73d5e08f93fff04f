/*
 * Overrides the settings indexer so that the data connection string is built at run time under the
 * common application data folder, not taken from the stored default. Any other property name
 * yields an empty string.
 */
using System;
using System.Configuration;
using System.IO;

namespace ZenteTo.Properties {
	
	
	internal sealed partial class Settings {
		
		public Settings() {
		}

		public override object this[string propertyName] {
			get {
				if (propertyName == "dataConnectionString") {
					string dataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
					dataPath = Path.Combine(dataPath, "NORVEVIA");
					dataPath = Path.Combine(dataPath, "data");
					dataPath = String.Format("Data Source={0};", dataPath);
					return dataPath;
				}
				return string.Empty;
			}
		}

		private void SettingChangingEventHandler(object sender, SettingChangingEventArgs e) {
		}

		private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
		}
	}
}
