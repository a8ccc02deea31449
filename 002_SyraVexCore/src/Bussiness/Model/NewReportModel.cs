/*
 * Single-string payload returned by NewReportDomain.Fetch.
 */
namespace SyraVex.Core.Bussiness.Model
{
	public class NewReportModel
	{
		public string Data { get; set; }
	}
}
