/*
 * Carries a report's content as a single Data string.
 */
namespace SyraVex.Core.DataAccess.Remote.Dto
{
	public class NewReportDto
	{
        public string Data { get; set; }
	}
}
