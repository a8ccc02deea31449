/*
 * Fetches a DocumentsTutorialModel with the token given to SetParams and returns it unchanged.
 * Nothing is saved locally, unlike the category view models.
 */
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;

namespace SyraVex.Droid.ViewModels
{
    public class DocumentsViewModel : BaseViewModel<DocumentsTutorialModel>
    {
        private string tokenType;
        private string token;

        private readonly DocumentsDomain documentsDomain = App.App.GetInstance.GetResolver.Resolve<DocumentsDomain>();

        public void SetParams(string tokenType, string token)
        {
            this.tokenType = tokenType;
            this.token = token;
        }

        protected override DocumentsTutorialModel LoadInBackground()
        {
            // Unset fields reach Fetch as null.
            return documentsDomain.Fetch(tokenType, token);
        }
    }
}
