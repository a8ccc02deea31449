/*
 * Response that holds documents read from JSON "data", plus successful, statusCode and message,
 * which Json.NET binds by their own names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class DocumentResponseDto
    {
        [JsonProperty("data")]
        public IEnumerable<DocumentDto> Documents { get; set; }
        public Boolean successful { get; set; }
        public string statusCode { get; set; }
        public string message { get; set; }
    }
}
