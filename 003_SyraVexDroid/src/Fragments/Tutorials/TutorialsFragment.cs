/*
 * Tutorials menu with two options, videos and documents, each opening its own activity on tap. The
 * toolbar goes to the injected handler or, after Android recreates the fragment through the
 * parameterless constructor, to the host activity.
 */
using Android.OS;
using Android.Views;
using CheeseBind;
using SyraVex.Droid.Activities;
using SyraVex.Droid.Activities.Tutorials;
using SyraVex.Droid.Fragments.Base;
using SyraVex.Droid.Fragments.IEventHandler;
using System;

namespace SyraVex.Droid.Fragments.Tutorials
{
    public class TutorialsFragment : BaseFragment
    {
        readonly IEventHandlerMainMenuActivity eventHandlerMainMenuActivity;

        [BindView(Resource.Id.toolbar)]
        readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

        public TutorialsFragment(IEventHandlerMainMenuActivity eventHandlerMainMenuActivity)
        {
            this.eventHandlerMainMenuActivity = eventHandlerMainMenuActivity;
        }

        public TutorialsFragment() { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_tutorials, container, false);
            Cheeseknife.Bind(this, view);
            (eventHandlerMainMenuActivity ?? (IEventHandlerMainMenuActivity)Activity).SetSupportActionBarFragment(toolbar);
            return view;
        }

        /// <summary>
        /// Bound by Cheeseknife in OnCreateView. The activity is started from the host without
        /// asking for a result.
        /// </summary>
        [OnClick(Resource.Id.linearlayout_option_videos)]
        private void LinearlayoutOptionVideosOnClick(object sender, EventArgs e)
        {
            Activity.StartActivity(typeof(VideosTutorialActivity));
        }

        [OnClick(Resource.Id.linearlayout_option_documents)]
        private void LinearlayoutOptionDocumentsOnClick(object sender, EventArgs e)
        {
            Activity.StartActivity(typeof(documentsTutorialActivity));
        }
    }
}
