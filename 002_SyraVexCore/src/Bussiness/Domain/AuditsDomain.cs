/*
 * Passes audit records straight through to the local audits repository: saving one category entry,
 * updating a quantity, reading all entries and clearing them. It keeps no state beyond the
 * repository reference, adds no checks and does not touch the network.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Domain
{
    public class AuditsDomain
    {
        private readonly IAuditsRepositoryLocal auditsRepositoryLocal;

        public AuditsDomain(IAuditsRepositoryLocal auditsRepositoryLocal)
        {
            this.auditsRepositoryLocal = auditsRepositoryLocal;
        }

        public void Save(CategoryModel categoryModel)
        {
            auditsRepositoryLocal.Save(categoryModel);
        }

        /// <summary>
        /// The update model carries its own keys and quantity string; no validation happens here.
        /// </summary>
        public void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel)
        {
            auditsRepositoryLocal.UpdateQuantity(updateQuantityLocalModel);
        }

        public IEnumerable<CategoryModel> Get()
        {
            return auditsRepositoryLocal.Get();
        }
        public void DeleteAll()
        {
            auditsRepositoryLocal.DeleteAll();
        }
    }
}
