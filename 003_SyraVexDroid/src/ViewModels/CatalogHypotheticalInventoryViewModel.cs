/*
 * Fetches the hypothetical-inventory categories for one store and saves them through the same
 * domain before returning the fetched model. LoadInBackground reads the values given to SetParams,
 * so SetParams must be called first.
 */
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;

namespace SyraVex.Droid.ViewModels
{
    public class CatalogHypotheticalInventoryViewModel : BaseViewModel<DataCategoryHypotheticalModel>
    {
        /// <summary>
        /// Resolved from the app's Autofac container when the view model is constructed, so the
        /// domain must already be registered then.
        /// </summary>
        private readonly CategoryHypotheticalInventoryDomain hypotheticalsDomain = App.App.GetInstance.GetResolver.Resolve<CategoryHypotheticalInventoryDomain>();

        private string tokenType;
        private string token;
        private string storeNumber;

        public void SetParams(string tokenType, string token, string storeNumber)
        {
            this.tokenType = tokenType;
            this.token = token;
            this.storeNumber = storeNumber;
        }

        protected override DataCategoryHypotheticalModel LoadInBackground()
        {
            var dataHypotheticalModel = hypotheticalsDomain.Fetch(tokenType, token, storeNumber);
            // Save runs inside the same call, so if it throws, the fetched model is never
            // returned.
            hypotheticalsDomain.Save(dataHypotheticalModel.HypotheticalCategories);

            return dataHypotheticalModel;
        }
    }
}
