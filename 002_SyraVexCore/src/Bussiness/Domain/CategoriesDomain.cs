/*
 * Couples remote and local category storage with the synchronization queue. Categories are fetched
 * from the remote repository with a token, saved to and read from the local repository, and later
 * turned into audit records that are handed to the synchronization manager with a store, user and
 * recording window. Image uploads go through the same manager.
 */
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.DataAccess;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyraVex.Core.DataAccess.Syncronization.Models;

namespace SyraVex.Core.Bussiness.Domain
{
	public class CategoriesDomain
	{
		private readonly ICategoriesRepositoryRemote categoriesRepositoryRemote;
		private readonly ICategoriesRepositoryLocal categoriesRepositoryLocal;
		private readonly ISyncronizationManager syncronizationManager;
        private readonly INetworkManager networkManager;

		public CategoriesDomain(ICategoriesRepositoryRemote categoriesRepositoryRemote, ICategoriesRepositoryLocal categoriesRepositoryLocal, ISyncronizationManager syncronizationManager,INetworkManager networkManager)
		{
			this.categoriesRepositoryRemote = categoriesRepositoryRemote;
			this.categoriesRepositoryLocal = categoriesRepositoryLocal;
			this.syncronizationManager = syncronizationManager;
            this.networkManager = networkManager;
		}

		public DataCategoryModel Fetch(string tokenType, string token)
		{
			return categoriesRepositoryRemote.Fetch(tokenType, token);
		}

		public void Save(IEnumerable<CategoryModel> categories)
		{
			categoriesRepositoryLocal.Save(categories);
		}

		public IEnumerable<CategoryModel> Get()
		{
			return categoriesRepositoryLocal.Get();
		}

		public void DeleteAll()
		{
			categoriesRepositoryLocal.DeleteAll();
		}

		/// <summary>
		/// Each category becomes one Audits record, and StoreQuantity and TorvovioQuantity are
		/// parsed with int.Parse, so "7" and "5" become 7 and 5, while a null or non-numeric value
		/// throws before anything is queued. All records share storeId, userId and the same start
		/// and end dates, and the whole list is queued under the audit-record key in one call.
		/// </summary>
		public void SaveCategoriesToSync(List<CategoryModel> categories, string storeId, string userId, DateTime startRecordDate, DateTime endRecordDate, int kindOfMethod,string token)
		{
			var categoriesSync = new List<SyncronizationModel>();
			categories.ForEach(category =>
			{
                categoriesSync.Add(new Audits(int.Parse(category.StoreQuantity), category.ProductName, int.Parse(category.TorvovioQuantity), storeId, category.BuyerItemCode, userId,startRecordDate,endRecordDate));
			});

			syncronizationManager.AddItemRecordToAsync(categoriesSync, SyncronizationConstants.KeyAuditRecord, kindOfMethod,token);
		}

        public Task AddItemImageRecordToAsync(string dataToSync,int typeFile,string token)
        {
            return syncronizationManager.AddItemImageRecordToAsync(dataToSync, typeFile, token);
        }
	}
}
