/*
 * Sends an invoice image, passed as a string, for one store.
 */
namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface IInvoiceRepository
    {
        string sendInvoice(string tokenType, string token, string image, string storeId);
    }
}
