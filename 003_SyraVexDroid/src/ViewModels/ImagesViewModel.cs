/*
 * Fetches a DocumentsTutorialModel through DocumentsDomain during BaseViewModel's background load.
 * SetParams must come before InitObserver, since LoadInBackground reads the token type, token,
 * file type and url only when it runs. The domain object is resolved from the app container when
 * the view model is constructed.
 */
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;

namespace SyraVex.Droid.ViewModels
{
    public class ImagesViewModel : BaseViewModel<DocumentsTutorialModel>
    {
        private string tokenType;
        private string token;
        private int typeFile;
        private string url;

        private readonly DocumentsDomain documentsDomain = App.App.GetInstance.GetResolver.Resolve<DocumentsDomain>();

        public void SetParams(string tokenType, string token, int typeFile, string url)
        {
            this.tokenType = tokenType;
            this.token = token;
            this.typeFile = typeFile;
            this.url = url;
        }

        protected override DocumentsTutorialModel LoadInBackground()
        {
            return documentsDomain.FetchImages(tokenType, token, typeFile, url);
        }
    }
}
