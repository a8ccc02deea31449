/*
 * Fetches the app's parameter data in one call and saves three parts of it: settings, products and
 * stores, each through its own domain. LoadInBackground then returns the full fetched model.
 * SetParams must supply the token first.
 */
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;

namespace SyraVex.Droid.ViewModels
{
    public class ParametersViewModel : BaseViewModel<ParametersModel>
    {
        /// <summary>
        /// All four domains are resolved from the Autofac container when the view model is built,
        /// so each must be registered by then.
        /// </summary>
        private readonly ParametersDomain parametersDomain = App.App.GetInstance.GetResolver.Resolve<ParametersDomain>();
        private readonly SettingsDomain settingsDomain = App.App.GetInstance.GetResolver.Resolve<SettingsDomain>();
        private readonly ProductsDomain productsDomain = App.App.GetInstance.GetResolver.Resolve<ProductsDomain>();
        private readonly StoresDomain storesDomain = App.App.GetInstance.GetResolver.Resolve<StoresDomain>();

        private string tokenType;
        private string token;

        public void SetParams(string tokenType, string token)
        {
            this.tokenType = tokenType;
            this.token = token;
        }

        protected override ParametersModel LoadInBackground()
        {
            var parametersDataModel = parametersDomain.Fetch(tokenType, token);
            // The saves run in this order, settings, products, then stores. If one throws, the
            // later ones are skipped and no model is returned.
            settingsDomain.Save(parametersDataModel.Data.Settings);
            productsDomain.Save(parametersDataModel.Data.Products);
            storesDomain.Save(parametersDataModel.Data.Stores);

            return parametersDataModel;
        }
    }
}
