/*
 * Wrapper whose JSON "data" array deserializes into HypotheticalCategories items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class DataCategoryHypotheticalResponseDto
    {
        [JsonProperty("data")]
        public IEnumerable<CategoryHypotheticalInventoryDto> HypotheticalCategories { get; set; }
    }
}
