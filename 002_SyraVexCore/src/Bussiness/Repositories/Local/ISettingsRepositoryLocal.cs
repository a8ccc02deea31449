/*
 * Local key-value settings with batch save, the full configuration list, or a single value
 * returned as a string by key.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Local
{
    public interface ISettingsRepositoryLocal
    {
        void Save(IEnumerable<SettingsModel> settingsModel);
        IEnumerable<SettingsModel> GetConfigurationSettings();
        string GetSettingsByKey(string key);
    }
}
