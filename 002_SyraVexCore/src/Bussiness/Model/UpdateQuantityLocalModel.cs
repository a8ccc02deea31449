/*
 * Request to change a stored quantity, located by UPC or buyer item code; Quantity is a string,
 * and the two enum fields qualify the update.
 */
using SyraVex.Core.Bussiness.Enumerations;
using System.Net.Http.Headers;

namespace SyraVex.Core.Bussiness.Model
{
    public class UpdateQuantityLocalModel
    {
        public string Upc { get; set; }

        public  string BuyerItemCode { get; set; }

        public string Quantity { get; set; }

        public RegisterType RegisterType { get; set; }

        public AuditsPlaceQuantityAvailable AuditsPlaceQuantityAvailable { set; get; }
    }
}
