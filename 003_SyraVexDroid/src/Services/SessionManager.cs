/*
 * Handles the end of a user session through services resolved from the app's container. It checks
 * expiry against the stored session date, wipes preferences and each local data domain, and
 * returns to the login screen. SessionExpiredToClean runs the wipe before it navigates.
 */
using Android.App;
using Android.Content;
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Core.DataAccess;
using SyraVex.Droid.Views.Activities.Login;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace SyraVex.Droid.Services
{
    public static class SessionManager
    {
        /// Function SessionValidator.
        public static bool ValidateSession()
        {
            // The result is whatever the validator returns for the stored session date, and this
            // method adds no logic of its own.
            return SessionValidators.ValidateSessionExpired(App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>().GetDateSessionAlive());
        }

        /// Function SessionExpiredToClean.
        public static void SessionExpiredToClean(Context context)
        {

            DeleteAllData();
            GoToLogin(context);
        }

        /// Function DeleteAllData.
        public static void DeleteAllData()
        {
            // Preferences are logged out first, then synchronized records are purged and each
            // domain's local store is cleared.
            App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>().Logout();
            App.App.GetInstance.GetResolver.Resolve<ISyncronizationManager>().PurgeDataRecordsFromLocalStoreAsync();
            App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().DeleteAll();
            App.App.GetInstance.GetResolver.Resolve<AuditsDomain>().DeleteAll();
            App.App.GetInstance.GetResolver.Resolve<OutsDomain>().DeleteAll();
            App.App.GetInstance.GetResolver.Resolve<StoresDomain>().DeleteAll();
            App.App.GetInstance.GetResolver.Resolve<ProductsDomain>().DeleteAll();
            App.App.GetInstance.GetResolver.Resolve<CategoriesDomain>().DeleteAll();
        }

        public static void checkPictureOptions()
        {
            // A fixed list of five picture category names.
            var menuItems = new List<string>() { "Back Wall",
                                                 "Pallet Display",
                                                 "Non Approach Wall",
                                                 "Approach Wall",
                                                 "Front Wall" };
            // Stores those five names in preferences as the picture categories.
            App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>().SavePictureCategories(menuItems);
        }

        public static void GoToLogin(Context context)
        {
            if (context != null)
            {
                Intent intent = new Intent(context, typeof(LoginActivity));
                // ClearTop with SingleTop finishes activities above an existing LoginActivity and
                // delivers the intent to that instance instead of creating a new one. A null
                // context means nothing is started.
                intent.SetFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
                context.StartActivity(intent);
            }
        }
    }
}
