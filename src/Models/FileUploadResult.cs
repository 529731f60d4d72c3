/*
 * Holds one file's upload outcome, with a nullable success flag and a duration in seconds.
 */
namespace SyriTec.DataViewer.Web.UI.Models;

public class FileUploadResult
{
	public string File { get; set; }
	public bool? Success { get; set; }
	public decimal? DurationSeconds { get; set; }
	public string ErrorMessage { get; set; }
}
