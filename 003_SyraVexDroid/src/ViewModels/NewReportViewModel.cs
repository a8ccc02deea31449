/*
 * Fetches a NewReportModel for one store and returns it as is. The store is given to SetParams as
 * a string, whereas ReportViewModel takes a StoreModel object.
 */
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;

namespace SyraVex.Droid.ViewModels
{
    public class NewReportViewModel : BaseViewModel<NewReportModel>
    {
        private string tokenType;
        private string token;
        private string store;

        private readonly NewReportDomain newReportDomain = App.App.GetInstance.GetResolver.Resolve<NewReportDomain>();

        public void SetParams(string tokenType, string token, string store)
        {
            this.tokenType = tokenType;
            this.token = token;
            this.store = store;
        }

        protected override NewReportModel LoadInBackground()
        {
            // The three values are passed in the order SetParams took them: token type, token,
            // then store.
            return newReportDomain.Fetch(tokenType, token, store);
        }
    }
}
