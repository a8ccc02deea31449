/*
 * Keeps session data in a private Android preferences file: objects as JSON strings under fixed
 * keys, the confirmation flag as a boolean and the session date as an ISO string. Object getters
 * and savers share the Get and Save helpers. Saving a store with another Id resets the
 * confirmation flag, and Logout wipes every key. The SaveSend methods leave preferences alone and
 * delete all records through domain objects resolved from the app container.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Autofac;
using Newtonsoft.Json;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Droid.Services
{
    public class SharedPreferencesManager : IPreferencesManager
    {
        private const string KeyUser = "user";
        private const string KeyStore = "store";
        private const string KeyUpdateStore = "updateStore";
        private const string KeyConfirmationStore = "confirmationStore";
        private const string KeyDateSession = "dateSession";
        private const string KeyFCMToken = "fcmToken";
        private const string KeyPictureCategories = "pictureCategories";

        /// <summary>
        /// Opened for each instance from the application context, so no activity is needed; Private
        /// mode limits the file to this app.
        /// </summary>
        private readonly ISharedPreferences preferences = Application.Context.GetSharedPreferences("syravex", FileCreationMode.Private);

        public UserModel GetUser()
        {
            return Get<UserModel>(KeyUser);
        }

        public void SaveUser(UserModel userModel)
        {
            Save(KeyUser, userModel);
        }

        public StoreModel GetStore()
        {
            return Get<StoreModel>(KeyStore) ?? new StoreModel();
        }

        public void SaveStore(StoreModel storeModel)
        {
            // Compares with the stored store, which GetStore turns into an empty StoreModel when
            // none is saved. For example, saved Id 5 and new Id 7 clears the confirmation, while
            // saving Id 5 again keeps it.
            if (storeModel.Id != GetStore().Id)
            {
                SaveConfirmationStore(false);
            }
            Save(KeyStore, storeModel);
        }

        public StoreModel GetUpdateStore()
        {
            return Get<StoreModel>(KeyUpdateStore);
        }

        public void SaveUpdateStore(StoreModel storeModel)
        {
            Save(KeyUpdateStore, storeModel);
        }

        public bool GetConfirmationStore()
        {
            return preferences.GetBoolean(KeyConfirmationStore, false);
        }

        public void SaveConfirmationStore(bool confirmation)
        {
            preferences.Edit().PutBoolean(KeyConfirmationStore, confirmation).Apply();
        }

        public string GetDateSessionAlive()
        {
            return preferences.GetString(KeyDateSession, null);
        }

        public void SaveStartDateSession(DateTime date)
        {
            // The round-trip "o" format keeps full precision and the DateTime kind, so the string
            // parses back to the same value.
            preferences.Edit().PutString(KeyDateSession, date.ToString("o")).Apply();
        }

        public bool ValidateSession()
        {
            // Only checks that some user JSON is stored; the saved session date is not consulted.
            return GetUser() != null;
        }

        public void Logout()
        {
            preferences.Edit().Clear().Apply();
        }

        public string GetFCMToken()
        {
            return preferences.GetString(KeyFCMToken, string.Empty);
        }

        public IList<string> GetPictureCategories()
        {
            return Get<List<string>>(KeyPictureCategories);
        }

        public void SavePictureCategories(List<string> categories)
        {
            Save(KeyPictureCategories, categories);
        }

        public void SaveSendInventory()
        {
            App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().DeleteAll();
        }

        public void SaveSendOut()
        {
            App.App.GetInstance.GetResolver.Resolve<OutsDomain>().DeleteAll();
        }

        public void SaveSendAudit()
        {
            App.App.GetInstance.GetResolver.Resolve<AuditsDomain>().DeleteAll();
        }

        private T Get<T>(string key)
        {
            string json = preferences.GetString(key, null);
            // A missing key returns default (null for the reference types used here) without
            // deserializing. A value saved as null is stored as the JSON "null" and also reads
            // back as null.
            return json == null ? default : JsonConvert.DeserializeObject<T>(json);
        }

        private void Save(string key, object value)
        {
            preferences.Edit().PutString(key, JsonConvert.SerializeObject(value)).Apply();
        }
    }
}
