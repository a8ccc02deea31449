/*
 * Wrapper holding the sequence of version entries returned by AppVersionDomain.Fetch.
 */
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Model
{
    public class AppVersionResponseModel
    {
        public IEnumerable<AppVersionModel> AppVersions { get; set; }
    }
}
