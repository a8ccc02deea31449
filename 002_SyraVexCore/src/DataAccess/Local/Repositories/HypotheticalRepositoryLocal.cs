/*
 * Caches hypothetical inventory rows in Realm and looks one up by UPC. AutoMapper converts between
 * HypotheticalModel and HypotheticalInventoryEntity in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.DataAccess.Local.Entities;
using Realms;

namespace SyraVex.Core.DataAccess.Local.Repositories
{
    public class HypotheticalRepositoryLocal : IHypotheticalInventoryRepositoryLocal
    {
        private readonly IMapper mapper;

        public HypotheticalRepositoryLocal(IMapper mapper)
        {
            this.mapper = mapper;
        }
        public void Save(IEnumerable<HypotheticalModel> hypotheticalModel)
        {
            DatabaseProvider.SaveList<HypotheticalInventoryEntity>(mapper.Map<IEnumerable<HypotheticalInventoryEntity>>(hypotheticalModel));
        }

        public HypotheticalModel GetHypotheticalByUpc(string upc)
        {
            // GetItems returns IEnumerable, so this Where runs in memory over every stored row.
            // Both sides are trimmed, so a stored " 0701 " matches "0701", and the comparison
            // stays case-sensitive. FirstOrDefault gives null when no row matches.
            var hypothetical = DatabaseProvider.GetItems<HypotheticalInventoryEntity>().Where(x => x.Upc.Trim() == upc.Trim()).FirstOrDefault();

            return mapper.Map<HypotheticalModel>(hypothetical);
        }
    }
}
