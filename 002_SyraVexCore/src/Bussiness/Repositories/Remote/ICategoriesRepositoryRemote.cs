/*
 * Fetches the category data, authenticated by token type and token.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface ICategoriesRepositoryRemote
    {
        DataCategoryModel Fetch(string tokenType, string token);
    }
}
