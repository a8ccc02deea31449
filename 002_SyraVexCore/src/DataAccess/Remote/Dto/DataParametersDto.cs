/*
 * Payload of the parameters response. Products and Stores bind by property name, while Settings is
 * read from the JSON "configurationSettings" field.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class DataParametersDto
    {
        public IEnumerable<ProductDto> Products { get; set; }
        public IEnumerable<StoreDto> Stores { get; set; }

        [JsonProperty("configurationSettings")]
        public IEnumerable<SettingsDto> Settings { get; set; }
    }
}
