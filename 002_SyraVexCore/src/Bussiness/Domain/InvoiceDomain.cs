/*
 * Sends an invoice image for a store through the invoice repository when the network manager
 * reports a connection, and returns the repository's string reply; otherwise it throws
 * InternetException.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Core.Bussiness.Domain
{
    public class InvoiceDomain
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly INetworkManager networkManager;

        public InvoiceDomain(IInvoiceRepository repository, INetworkManager networkManager)
        {
            invoiceRepository = repository;
            this.networkManager = networkManager;
        }

        public string sendInvoice(string image,string storeId, string token, string tokenType)
        {
            if (networkManager.CheckNetworkConnection())
            {
                // The repository takes tokenType and token first, so the arguments are reordered
                // relative to this method's parameters.
                return invoiceRepository.sendInvoice(tokenType, token,image, storeId);
            }

            throw new InternetException();
        }
    }
}
