/*
 * Builds the Autofac container for the core. CreateContainer makes a builder, lets
 * RegisterDependencies fill it and then builds it, so every registration must be made before
 * Build. One AutoMapper mapper and one synchronization manager are shared by everything resolved.
 * Each repository interface is bound to its concrete class, and the domain classes are registered
 * by their own type so that their constructor arguments are filled from those bindings. Because
 * RegisterDependencies is protected and virtual, a subclass can add further bindings and can call
 * the base method to keep these.
 */
using AutoMapper;
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.DataAccess;
using SyraVex.Core.DataAccess.Local.Repositories;
using SyraVex.Core.DataAccess.Remote.Repositories;

namespace SyraVex.Core.Bussiness.DependencyInjection
{
    public class AppSetup
    {
        public IContainer CreateContainer()
        {
            var containerBuilder = new ContainerBuilder();
            RegisterDependencies(containerBuilder);
            return containerBuilder.Build();
        }

        protected virtual void RegisterDependencies(ContainerBuilder containerBuilder)
        {
            // The mapper is built once from MappingProfile and registered as an instance, so every
            // consumer gets this same IMapper.
            containerBuilder.RegisterInstance(new MapperConfiguration(configuration => configuration.AddProfile<MappingProfile>()).CreateMapper()).As<IMapper>();
            // SingleInstance creates one manager for the container's lifetime, so every domain
            // that asks for it shares the same object and whatever state it holds.
            containerBuilder.RegisterType<SyncronizationManager>().As<ISyncronizationManager>().SingleInstance();

            // Repositories registered without a lifetime get Autofac's default, which is a new
            // instance for each resolve.
            containerBuilder.RegisterType<AuditsRepositoryLocal>().As<IAuditsRepositoryLocal>();
            containerBuilder.RegisterType<CategoriesRepositoryLocal>().As<ICategoriesRepositoryLocal>();
            containerBuilder.RegisterType<CategoryHypotheticalRepositoryLocal>().As<ICategoryHypotheticalRepositoryLocal>();
            containerBuilder.RegisterType<HypotheticalRepositoryLocal>().As<IHypotheticalInventoryRepositoryLocal>();
            containerBuilder.RegisterType<InventoryRepositoryLocal>().As<IInventoryRepositoryLocal>();
            containerBuilder.RegisterType<OutsRepositoryLocal>().As<IOutsRepositoryLocal>();
            containerBuilder.RegisterType<ProductsRepositoryLocal>().As<IProductsRepositoryLocal>();
            containerBuilder.RegisterType<SettingsRepositoryLocal>().As<ISettingsRepositoryLocal>();
            containerBuilder.RegisterType<StoresRepositoryLocal>().As<IStoresRepositoryLocal>();

            containerBuilder.RegisterType<AppVersionRepositoryRemote>().As<IAppVersionRepositoryRemote>();
            containerBuilder.RegisterType<CategoriesRepositoryRemote>().As<ICategoriesRepositoryRemote>();
            containerBuilder.RegisterType<CategoryHypotheticalRepositoryRemote>().As<ICategoryHypotheticalInventoryRepositoryRemote>();
            containerBuilder.RegisterType<DocumentosRepositoryRemote>().As<IDocTutorialRepositoryRemote>();
            containerBuilder.RegisterType<HypotheticalRepositoryRemote>().As<IHypotheticalInventoryRepositoryRemote>();
            containerBuilder.RegisterType<InvoiceRepository>().As<IInvoiceRepository>();
            containerBuilder.RegisterType<LoginRepositoryRemote>().As<ILoginRepositoryRemote>();
            containerBuilder.RegisterType<MessageRepositoryRemote>().As<IMessageRepositoryRemote>();
            containerBuilder.RegisterType<NewReportsRepositoryRemote>().As<INewReportsRepositoryRemote>();
            containerBuilder.RegisterType<ParametersRepositoryRemote>().As<IParametersRepositoryRemote>();
            containerBuilder.RegisterType<SalesReportRepositoryRemote>().As<ISalesReportRepositoryRemote>();
            containerBuilder.RegisterType<TutorialsRepositoryRemote>().As<ITutorialsRepositoryRemote>();

            // Registered as themselves, so callers resolve the concrete class, and each
            // constructor argument is resolved from the bindings in this container.
            containerBuilder.RegisterType<AuditsDomain>();
            containerBuilder.RegisterType<CategoriesDomain>();
            containerBuilder.RegisterType<CategoryHypotheticalInventoryDomain>();
            containerBuilder.RegisterType<DocumentsDomain>();
            containerBuilder.RegisterType<HypotheticalInventoryDomain>();
            containerBuilder.RegisterType<InvoiceDomain>();
            containerBuilder.RegisterType<MessageDomain>();
            containerBuilder.RegisterType<TutorialsDomain>();
        }
    }
}
