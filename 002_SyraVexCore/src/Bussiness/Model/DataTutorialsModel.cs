/*
 * Wrapper for a sequence of tutorial entries.
 */
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Model
{
    public class DataTutorialsModel
    {
        public IEnumerable<TutorialsModel> Tutorials { get; set; }
    }
}
