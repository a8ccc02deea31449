/*
 * Answers Fetch with a fixed response built in memory and makes no network call. Every call
 * creates new objects, so a caller that changes the returned items does not affect later calls.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;

namespace SyraVex.Core.DataAccess.Remote.Repositories.Mocks
{
    public class AppVersionRepositoryRemoteMocks : IAppVersionRepositoryRemote
    {
        public AppVersionResponseModel Fetch()
        {
            AppVersionResponseModel response = new AppVersionResponseModel();
            // The response holds exactly two entries, keyed IOSVersion and IPAUrl, and each
            // entry's dates are plain strings.
            AppVersionModel appVersion1 = new AppVersionModel { Key = "IOSVersion", Value = "1.1", DateCreated = "2019-11-22T08:41:00", DateModified = "2019-11-22T08:41:00" };
            AppVersionModel appVersion2 = new AppVersionModel { Key = "IPAUrl", Value = "https://appstorage.example/iosappfile/helloworld.ipa", DateCreated = "2019-11-22T08:45:00", DateModified = "2019-11-22T19:18:05.2557032" };

            IEnumerable<AppVersionModel> appVersionsList = new List<AppVersionModel> { appVersion1, appVersion2 };
            response.AppVersions = appVersionsList;
            return response;
        }
    }
}
