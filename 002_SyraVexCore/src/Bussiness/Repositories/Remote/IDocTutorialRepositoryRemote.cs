/*
 * Remote document and image calls; the file type is an int in GetImages but a string in
 * GetImagesJustDate.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface IDocTutorialRepositoryRemote
    {
        DocumentsTutorialModel FetchDocuments(string tokenType, string token);
        DocumentsTutorialModel GetImages(string tokenType, string token, int typeFile, string urlNew);
        DocumentsTutorialModel GetImagesJustDate(string tokenType, string token, string typeFile, string dateFrom);
    }
}
