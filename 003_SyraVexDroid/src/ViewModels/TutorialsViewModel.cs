/*
 * Fetches the tutorials model with the token type and token from SetParams and returns it as
 * fetched, with nothing saved locally.
 */
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;

namespace SyraVex.Droid.ViewModels
{
    public class TutorialsViewModel : BaseViewModel<DataTutorialsModel>
    {
        private string tokenType;
        private string token;

        private readonly TutorialsDomain tutorialsDomain = App.App.GetInstance.GetResolver.Resolve<TutorialsDomain>();

        public void SetParams(string tokenType, string token)
        {
            this.tokenType = tokenType;
            this.token = token;
        }

        protected override DataTutorialsModel LoadInBackground()
        {
            // Unset fields are passed as null.
            return tutorialsDomain.Fetch(tokenType, token);
        }
    }
}
