/*
 * Keeps settings in a static list shared by all instances. Reads add a Radius entry with value
 * 2000 whenever none is present, and Save replaces the list wholesale.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System.Collections.Generic;
using System.Linq;

namespace SyraVex.Core.DataAccess.Local.Repositories.Mocks
{
    public class SettingsRepositoryMocks : ISettingsRepositoryLocal
    {
        static readonly List<SettingsModel> configurationSettingsModels = new List<SettingsModel>();
        public IEnumerable<SettingsModel> GetConfigurationSettings()
        {
            var settings = new SettingsModel()
            {
                Key = "Radius",
                Value = "2000"
            };

            // The default is added only when no entry has the key Radius, so a saved Radius value
            // wins. If a Save leaves Radius out, the next read appends it again.
            if (configurationSettingsModels.All(x => x.Key != settings.Key))
                configurationSettingsModels.Add(settings);
            return configurationSettingsModels;
        }

        /// <summary>
        /// Goes through GetConfigurationSettings, so a Radius lookup never comes back empty. An
        /// unknown key yields string.Empty, and duplicate keys resolve to the first.
        /// </summary>
        public string GetSettingsByKey(string key)
        {
            var configurationSetting = GetConfigurationSettings().FirstOrDefault(x => x.Key == key);
            if (configurationSetting == null)
                return string.Empty;

            return configurationSetting.Value;
        }

        public void Save(IEnumerable<SettingsModel> settingsModel)
        {
            configurationSettingsModels.Clear();
            foreach (var item in settingsModel)
            {
                configurationSettingsModels.Add(item);
            }
        }
    }
}
