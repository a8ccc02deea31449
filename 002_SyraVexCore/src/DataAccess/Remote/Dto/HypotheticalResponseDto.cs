/*
 * Wrapper that maps the JSON "data" array onto Hypotheticals.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class HypotheticalResponseDto
    {
        [JsonProperty("data")]
        public IEnumerable<HypotheticalInventoryDto> Hypotheticals { get; set; }
    }
}
