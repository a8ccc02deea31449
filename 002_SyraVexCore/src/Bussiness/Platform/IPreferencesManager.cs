/*
 * Platform-side storage of the user's session state: the user, the chosen and updating stores, the
 * store confirmation, session timing, the message token, picture categories and sent flags.
 */
using System;
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Platform
{
    public interface IPreferencesManager
    {
        UserModel GetUser();
        void SaveUser(UserModel userModel);
        StoreModel GetStore();
        void SaveStore(StoreModel storeModel);
        StoreModel GetUpdateStore();
        void SaveUpdateStore(StoreModel storeModel);
        bool GetConfirmationStore();
        void SaveConfirmationStore(bool confirmation);
        /// <summary>
        /// Returns a string even though the start date is saved as a DateTime, so callers must
        /// parse it.
        /// </summary>
        string GetDateSessionAlive();
        void SaveStartDateSession(DateTime date);
        bool ValidateSession();
        void Logout();
        string GetFCMToken();
        IList<string> GetPictureCategories();
        void SavePictureCategories(List<string> categories);
        void SaveSendInventory();
        void SaveSendOut();
        void SaveSendAudit();
    }
}
