/*
 * Adds the Android app's Autofac registrations on top of the shared AppSetup. The overridden
 * RegisterDependencies first adds the platform types and then lets the base class add its own.
 * Domain classes are registered as their concrete types and resolved by type. The Android services
 * are registered against core interfaces so shared code can use them. App.InjectDependencies
 * creates this class and calls CreateContainer on it.
 */
using Autofac;
using SyraVex.Core.Bussiness.DependencyInjection;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Droid.Platform;
using SyraVex.Droid.Services;
using SyraVex.Droid.Widget.Scanner;

namespace SyraVex.Droid.DependencyInjection
{
    public class Setup : AppSetup
    {
        protected override void RegisterDependencies(ContainerBuilder containerBuilder)
        {
            // Order matters under Autofac's default last-registration-wins rule: if the base class
            // registers a service that is also registered here, Resolve returns the base
            // registration.
            RegisterDependenciesPlatform(containerBuilder);
            base.RegisterDependencies(containerBuilder);
        }

        private static void RegisterDependenciesPlatform(ContainerBuilder containerBuilder)
        {
            // With no lifetime given, Autofac creates a new instance on every Resolve.
            // PropertiesAutowired fills public settable properties whose types the container can
            // resolve.
            containerBuilder.RegisterType<LoginDomain>().PropertiesAutowired();
            containerBuilder.RegisterType<ParametersDomain>().PropertiesAutowired();
            containerBuilder.RegisterType<StoresDomain>().PropertiesAutowired();
            containerBuilder.RegisterType<SettingsDomain>().PropertiesAutowired();
            containerBuilder.RegisterType<ProductsDomain>().PropertiesAutowired();
            containerBuilder.RegisterType<InventoryDomain>().PropertiesAutowired();
            containerBuilder.RegisterType<OutsDomain>().PropertiesAutowired();
            containerBuilder.RegisterType<NewReportDomain>().PropertiesAutowired();
            containerBuilder.RegisterType<SalesReportDomain>().PropertiesAutowired();
            containerBuilder.RegisterType<AppVersionDomain>().PropertiesAutowired();
            containerBuilder.RegisterType<MobileBarcodeScannerManager>().As<IMobileBarcodeScannerManager>().PropertiesAutowired();
            containerBuilder.RegisterType<NetworkService>().As<INetworkManager>().PropertiesAutowired();
            containerBuilder.RegisterType<PhoneManager>().As<IPhoneService>().PropertiesAutowired();
            containerBuilder.RegisterType<CrashAnalitycsManager>().As<ICrashAnalitycs>().PropertiesAutowired();
            containerBuilder.RegisterType<SharedPreferencesManager>().As<IPreferencesManager>().PropertiesAutowired();
            containerBuilder.RegisterType<PermissionsManager>().As<IPermissionsManager>().PropertiesAutowired();
        }
    }
}
