/*
 * Logs in with the username and password stored by SetParams and returns the TokenModel from
 * LoginDomain. The credentials stay in fields after the call.
 */
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;

namespace SyraVex.Droid.ViewModels
{
    public class LoginViewModel : BaseViewModel<TokenModel>
    {
        private readonly LoginDomain loginDomain = App.App.GetInstance.GetResolver.Resolve<LoginDomain>();

        private string userName;
        private string password;

        public void SetParams(string userName, string password)
        {
            this.userName = userName;
            this.password = password;
        }

        protected override TokenModel LoadInBackground()
        {
            // If SetParams was never called, both credentials are null.
            return loginDomain.Login(userName, password);
        }
    }
}
