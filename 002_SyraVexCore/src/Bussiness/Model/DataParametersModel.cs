/*
 * Bundle of parameter data with an integer Id: the product catalog, store list and key/value
 * settings, each as a sequence.
 */
using System.Collections.Generic;
namespace SyraVex.Core.Bussiness.Model
{
    public class DataParametersModel
    {
        public int Id { get; set; }

        public IEnumerable<ProductModel> Products { get; set; }

        public IEnumerable<StoreModel> Stores { get; set; }

        public IEnumerable<SettingsModel> Settings { get; set; }
    }
}
