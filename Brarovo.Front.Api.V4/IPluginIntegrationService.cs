/*
 * Declares the host calls a plugin uses to get its data and config folder paths, add buttons, read
 * and update its settings, and get a payment processor's settings key.
 */
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Api.V4
{
	public interface IPluginIntegrationService
	{
		string GetDataStorageDirectoryPath();
		string GetConfigsDirectoryPath();
		IDisposable AddButton(UI.Button button);
		Data.Settings.IPluginSettings GetPluginSettings(System.Guid pluginKey, System.Guid? boundEntityId);
		void UpdatePluginSettings(List<Data.Settings.IPluginSettings> updatedSettings);
		Guid GetPaymentProcessorSettingsKey(IExternalPaymentProcessor processor);
	}
}
