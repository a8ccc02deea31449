/*
 * Report payload carried as a single Data string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SyraVex.Core.Bussiness.Model
{
    public class SalesReportModel
    {
        public string Data { get; set; }
    }
}
