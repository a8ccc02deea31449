/*
 * Acts as the launcher screen. OnCreate plays a Lottie animation, registers this activity as the
 * app's current context, and starts crash reporting and the Azure mobile sync service. When the
 * animation ends, LoginActivity is opened and the splash is finished, so the end callback is the
 * only way forward.
 */
using Android.Animation;
using Android.App;
using Android.Content;
using Android.OS;
using Autofac;
using CheeseBind;
using Com.Airbnb.Lottie;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.DataAccess;
using SyraVex.Droid.App;
using SyraVex.Droid.Views.Activities.Login;

namespace SyraVex.Droid.Views.Activities.Splash
{
    [Activity(Theme = "@style/AppTheme.NoActionBar", MainLauncher = true)]
    public class SplashActivity : Activity, Animator.IAnimatorListener
    {
        [BindView(Resource.Id.animation_view)]
        readonly LottieAnimationView animationView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_splash);
            Cheeseknife.Bind(this);

            // The animation starts before the services are initialized; the sync call returns
            // without being awaited, so login can open before it completes.
            ConfigureAnimation();
            App.App.GetInstance.SetCurrentContext(this);
            InitializeCrashlyticsService();
            InitializeAzureMobileClient();
        }

        private void ConfigureAnimation()
        {
            // The animation asset name is read from a string resource.
            animationView.SetAnimation(GetString(Resource.String.syravex_splash));
            animationView.PlayAnimation();
            animationView.AddAnimatorListener(this);
        }

        private void RequestLoginView()
        {
            using (Intent intent = new Intent(this, typeof(LoginActivity)))
            {
                StartActivity(intent);
            }
            // Finishing keeps the splash out of the back stack, so back from login does not return
            // here.
            Finish();
        }

        #region LottieAnimationListener
        public void OnAnimationCancel(Animator animation)
        {
            // Do nothing
        }

        /// <summary>
        /// Navigation to login is triggered only from this callback.
        /// </summary>
        public void OnAnimationEnd(Animator animation)
        {
            RequestLoginView();
        }

        public void OnAnimationRepeat(Animator animation)
        {
            // Do nothing
        }

        public void OnAnimationStart(Animator animation)
        {
            // Do nothing
        }
        #endregion

        private static void InitializeCrashlyticsService()
        {
            App.App.GetInstance.GetResolver.Resolve<ICrashAnalitycs>().InitialiceService();
        }

        private static void InitializeAzureMobileClient()
        {
            App.App.GetInstance.GetResolver.Resolve<ISyncronizationManager>().InitializeAzureMobileServiceAsync();
        }
    }
}
