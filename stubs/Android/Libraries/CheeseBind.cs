// Stand-in for CheeseBind (Cheeseknife): binds [BindView] fields and [OnClick] methods of an activity,
// fragment or view holder to the views of its layout, by reflection.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Views;

namespace CheeseBind
{
    /// <summary>
    /// Finds views by reflection, through the target's class and each base class: every [BindView]
    /// field is set to the view with its id under the given root, and every [OnClick] method is
    /// subscribed to that view's Click. A view that is missing or of the wrong type throws.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class BindViewAttribute : Attribute
    {
        public BindViewAttribute(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class OnClickAttribute : Attribute
    {
        public OnClickAttribute(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }
    }

    public static class Cheeseknife
    {
        public static void Bind(Activity activity)
        {
            Bind(activity, activity.Window.DecorView);
        }

        /// <summary>Sets every [BindView] field (of the class and its bases) from the view tree and
        /// subscribes every [OnClick] method to its view's Click.</summary>
        public static void Bind(object target, View view)
        {
            const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(members).Where(field => field.IsDefined(typeof(BindViewAttribute))))
                {
                    var found = Find(view, field.GetCustomAttribute<BindViewAttribute>().ResourceId, field.Name);
                    if (!field.FieldType.IsInstanceOfType(found))
                    {
                        throw new InvalidCastException("View " + ActivityThread.IdName(found.Id) + " is a " + found.GetType().FullName + ", field '" + field.Name + "' needs a " + field.FieldType.FullName);
                    }
                    field.SetValue(target, found);
                }
                foreach (var method in type.GetMethods(members).Where(method => method.IsDefined(typeof(OnClickAttribute))))
                {
                    Find(view, method.GetCustomAttribute<OnClickAttribute>().ResourceId, method.Name).Click += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), target, method);
                }
            }
        }

        private static View Find(View root, int id, string member)
        {
            return root?.FindViewById(id) ?? throw new InvalidOperationException("Required view '" + (ActivityThread.IdName(id) ?? id.ToString()) + "' for '" + member + "' was not found");
        }
    }
}
