/*
 * Thin business wrapper over the local settings store: a batch save and a single-value lookup by
 * key, whose string result callers parse themselves, as StoresDomain does for its radius.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Domain
{
    public class SettingsDomain
    {
        private readonly ISettingsRepositoryLocal settingsRepositoryLocal;

        public SettingsDomain(ISettingsRepositoryLocal settingsRepositoryLocal)
        {
            this.settingsRepositoryLocal = settingsRepositoryLocal;
        }

        public void Save(IEnumerable<SettingsModel> settings)
        {
            settingsRepositoryLocal.Save(settings);
        }

        public string GetSettingsByKey(string key)
        {
            return settingsRepositoryLocal.GetSettingsByKey(key);
        }
    }
}
