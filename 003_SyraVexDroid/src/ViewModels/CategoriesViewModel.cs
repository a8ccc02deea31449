/*
 * Fetches the category list with the caller's token, saves the categories, and returns the whole
 * fetched model. SetParams must be called before LoadInBackground.
 */
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;

namespace SyraVex.Droid.ViewModels
{
    public class CategoriesViewModel : BaseViewModel<DataCategoryModel>
    {
        private string tokenType;
        private string token;

        private readonly CategoriesDomain categoriesDomain = App.App.GetInstance.GetResolver.Resolve<CategoriesDomain>();

        public void SetParams(string tokenType, string token)
        {
            this.tokenType = tokenType;
            this.token = token;
        }

        protected override DataCategoryModel LoadInBackground()
        {
            // Until SetParams is called, tokenType and token are still null and are passed to
            // Fetch as null.
            var dataCategoryModel = categoriesDomain.Fetch(tokenType, token);
            categoriesDomain.Save(dataCategoryModel.Categories);
            return dataCategoryModel;
        }
    }
}
