/*
 * Builds a fixed ParametersModel for any token, with no fetch, so the result is the same on every
 * call. Data gets Id 1 and three single-element lists: one product, one store and one setting.
 */
using System;
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;


namespace SyraVex.Core.DataAccess.Remote.Repositories.Mocks
{
	public class ParametersRepositoryMocks : IParametersRepositoryRemote
	{
		public ParametersModel RetrievePreference(string tokenType, string token)
		{
			ParametersModel parametersModel = new ParametersModel();
			// Data must be created here, before the assignments further down, or setting its
			// members would throw a NullReferenceException.
			parametersModel.Data = new DataParametersModel();

			ProductModel product = new ProductModel
			{
				Upc = "702172414301",
				ProductName = "CV WE 6-30",
				BuyerItemCode = "180192",
				CategoryName="Arrangement"
			};

			StoreModel storeModel = new StoreModel 
			{
				StoreId = 123,
				Address = "100 Sample Street",
				CitySnk = "13",
				District = "District 5 MBB",
				DistrictCode = "95928",
				Facility = "3",
				Latitude = 39,
				Longitude = -121,
				StoreName = "Chico",
				StoreNumber = "1011",
				TimeZone = "GMT-7",
				ZipCode = "95928"
			};

			// The only setting uses the key Radius, with its value held as the string "2000"
			// rather than as a number.
			SettingsModel radiusSetting = new SettingsModel
			{
				Key = "Radius",
				Value = "2000"
			};

			List<StoreModel> stores = new List<StoreModel> { storeModel };
			List<ProductModel> products = new List<ProductModel> { product };
			List<SettingsModel> settings = new List<SettingsModel> { radiusSetting };

			parametersModel.Data.Id = 1;
			parametersModel.Data.Settings = settings;
			parametersModel.Data.Stores = stores;
			parametersModel.Data.Products = products;

			return parametersModel;
		}
	}
}
