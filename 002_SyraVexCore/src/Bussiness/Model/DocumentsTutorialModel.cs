/*
 * Wrapper for the document list returned by DocumentsDomain.
 */
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Model
{
    public class DocumentsTutorialModel
    {
        public IEnumerable<DocumentsModel> Documents { get; set; }
    }
}
