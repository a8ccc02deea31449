/*
 * Fetches a SalesReportModel for a StoreModel, using the token from SetParams, and returns it
 * without saving anything.
 */
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;

namespace SyraVex.Droid.ViewModels
{
    public class ReportViewModel : BaseViewModel<SalesReportModel>
    {
        private string tokenType;
        private string token;
        /// <summary>
        /// Kept as the whole StoreModel rather than a store number, and passed to the domain
        /// unchanged.
        /// </summary>
        private StoreModel store;

        private readonly SalesReportDomain salesReportDomain = App.App.GetInstance.GetResolver.Resolve<SalesReportDomain>();

        public void SetParams(string tokenType, string token, StoreModel store)
        {
            this.tokenType = tokenType;
            this.token = token;
            this.store = store;
        }

        protected override SalesReportModel LoadInBackground()
        {
            // If SetParams has not been called, the store is null.
            return salesReportDomain.Fetch(tokenType, token, store);
        }
    }
}
