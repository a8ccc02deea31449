/*
 * Fetches the message data with the token type and token from SetParams and returns it without
 * saving anything locally.
 */
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;

namespace SyraVex.Droid.ViewModels
{
    public class MessagesViewModel : BaseViewModel<DataMessageModel>
    {
        private string tokenType;
        private string token;

        private readonly MessageDomain messageDomain = App.App.GetInstance.GetResolver.Resolve<MessageDomain>();

        public void SetParams(string tokenType, string token)
        {
            this.tokenType = tokenType;
            this.token = token;
        }

        protected override DataMessageModel LoadInBackground()
        {
            // Calling this before SetParams passes null token values to Fetch.
            return messageDomain.Fetch(tokenType, token);
        }
    }
}
