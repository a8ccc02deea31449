/*
 * Holds a sales report returned as one Data string.
 */
namespace SyraVex.Core.DataAccess.Remote.Dto
{
	public class SalesReportDto
	{
        public string Data { get; set; }
	}
}
