/*
 * Deserialization wrapper that fills AppVersions from the JSON "data" array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class AppVersionResponseDto
    {
        [JsonProperty("data")]
        public IEnumerable<AppVersionDto> AppVersions { get; set; }
    }
}
