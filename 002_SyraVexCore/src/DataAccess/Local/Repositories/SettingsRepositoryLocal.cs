/*
 * Keeps configuration settings as key/value SettingsEntity rows in the local store through the
 * static DatabaseProvider. The injected mapper translates them to SettingsModel for the full
 * listing.
 */
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.DataAccess.Local.Entities;
using System.Collections.Generic;
using System.Linq;

namespace SyraVex.Core.DataAccess.Local.Repositories
{
    public class SettingsRepositoryLocal : ISettingsRepositoryLocal
    {
        private readonly IMapper mapper;
        public SettingsRepositoryLocal(IMapper mapper)
        {
            this.mapper = mapper;
        }
        public void Save(IEnumerable<SettingsModel> settingsModel)
        {
            DatabaseProvider.SaveList(mapper.Map<IEnumerable<SettingsEntity>>(settingsModel));
        }

        public IEnumerable<SettingsModel> GetConfigurationSettings()
        {
            var settings = DatabaseProvider.GetItems<SettingsEntity>();
            return mapper.Map<IEnumerable<SettingsModel>>(settings);
        }

        /// <summary>
        /// Reads the raw entity instead of mapping it and returns the Value of the first row with
        /// an exactly equal key. It returns string.Empty when no row matches, so callers cannot
        /// tell a missing key from a stored empty value.
        /// </summary>
        public string GetSettingsByKey(string key)
        {
            var settingsEntity = DatabaseProvider.GetItems<SettingsEntity>().Where(x => x.Key == key).FirstOrDefault();
            if (settingsEntity == null)
                return string.Empty;

            return settingsEntity.Value;
        }
    }
}
