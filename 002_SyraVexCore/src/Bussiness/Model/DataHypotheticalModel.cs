/*
 * Wrapper for the per-product expected quantities returned by HypotheticalInventoryDomain.Fetch.
 */
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Model
{
    public class DataHypotheticalModel
    {
        public IEnumerable<HypotheticalModel> Hypotheticals { get; set; }
    }
}
