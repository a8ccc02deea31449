/*
 * Configures AutoMapper for the translations between the remote, business and local layers. Remote
 * types map in one direction only, into business models. Models and Realm entities map in both
 * directions through ReverseMap, so a repository can store and read with the same profile. Members
 * are paired by AutoMapper's same-name convention, so renaming a property on one side leaves it
 * unmapped unless the other side is renamed too.
 */
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.DataAccess.Local.Entities;
using SyraVex.Core.DataAccess.Remote.Dto;

namespace SyraVex.Core.Bussiness.DependencyInjection
{
    /// <summary>
    ///     The maps the repositories ask for: every Dto to its Model, and every Model to its Entity and back.
    /// </summary>
    public class MappingProfile : Profile
    {
        public MappingProfile()
        {
            // No Dto map has a ReverseMap, so asking the mapper for the model-to-Dto direction
            // fails at run time.
            CreateMap<AppVersionDto, AppVersionModel>();
            CreateMap<AppVersionResponseDto, AppVersionResponseModel>();
            CreateMap<CategoryDto, CategoryModel>();
            CreateMap<CategoriesResponseDto, DataCategoryModel>();
            CreateMap<CategoryHypotheticalInventoryDto, CategoryHypotheticalModel>();
            CreateMap<DataCategoryHypotheticalResponseDto, DataCategoryHypotheticalModel>();
            CreateMap<DocumentDto, DocumentsModel>();
            CreateMap<DocumentResponseDto, DocumentsTutorialModel>();
            CreateMap<HypotheticalInventoryDto, HypotheticalModel>();
            CreateMap<HypotheticalResponseDto, DataHypotheticalModel>();
            CreateMap<MessageDto, MessageModel>();
            CreateMap<MessagesResponseDto, DataMessageModel>();
            CreateMap<NewReportDto, NewReportModel>();
            CreateMap<ProductDto, ProductModel>();
            CreateMap<StoreDto, StoreModel>();
            CreateMap<SettingsDto, SettingsModel>();
            CreateMap<DataParametersDto, DataParametersModel>();
            CreateMap<ParametersResponseDto, ParametersModel>();
            CreateMap<SalesReportDto, SalesReportModel>();
            CreateMap<TokenResponseDto, TokenModel>();
            CreateMap<TutorialsDto, TutorialsModel>();
            CreateMap<TutorialsResponseDto, DataTutorialsModel>();

            // CategoryModel maps to two entities and ProductModel to three, so one model shape
            // backs several tables, and a field added to such a model reaches only the entities
            // that have a property with the same name.
            CreateMap<CategoryModel, AuditsEntity>().ReverseMap();
            CreateMap<CategoryModel, CategoryEntity>().ReverseMap();
            CreateMap<CategoryHypotheticalModel, CategoryHypotheticalInventoryEntity>().ReverseMap();
            CreateMap<HypotheticalModel, HypotheticalInventoryEntity>().ReverseMap();
            CreateMap<ProductModel, InventoryEntity>().ReverseMap();
            CreateMap<ProductModel, OutsEntity>().ReverseMap();
            CreateMap<ProductModel, ProductEntity>().ReverseMap();
            CreateMap<SettingsModel, SettingsEntity>().ReverseMap();
            CreateMap<StoreModel, StoreEntity>().ReverseMap();
        }
    }
}
