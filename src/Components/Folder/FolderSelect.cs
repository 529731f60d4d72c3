/*
 * Wraps an InputFile that selects a whole directory. On change it sets Uploading, which disables
 * the input, and asks FolderSelectService for per-file information using the input's DOM element.
 * It pairs each entry with the browser file at the same position, passes the list to OnSelect, and
 * then enables the input again.
 */
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.UI.Models;
using SyriTec.DataViewer.Web.UI.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Folder;

[Authorize]
public class FolderSelect
	: ComponentBase
{
	[Inject]
	private FolderSelectService _folderSelectService { get; set; }

	[Parameter]
	public EventCallback<List<BrowserFileWithPath>> OnSelect { get; set; }

	[Parameter]
	public string Accept { get; set; }

	public bool Uploading { get; private set; } = false;

	public InputFile Input { get; private set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<InputFile>(0);
		builder.AddAttribute(1, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, HandleFileSelection));
		builder.AddAttribute(2, "multiple", true);
		builder.AddAttribute(3, "webkitdirectory", true);
		builder.AddAttribute(4, "disabled", Uploading);
		builder.AddAttribute(5, "accept", Accept);
		// The captured reference lets HandleFileSelection pass Input.Element to the service; it is
		// set only once the component has rendered.
		builder.AddComponentReferenceCapture(6, component => Input = (InputFile)component);
		builder.CloseComponent();
	}

	private async Task HandleFileSelection(InputFileChangeEventArgs e)
	{
		Uploading = true;
		// Renders now so the input shows as disabled while the service call is awaited.
		StateHasChanged();
		var fileInfos = await _folderSelectService.SelectDirectory(Input.Element!.Value!);
		// int.MaxValue lifts the default limit on file count, which otherwise throws when a folder
		// holds more files than allowed.
		var files = e.GetMultipleFiles(int.MaxValue);
		// Files are paired by position, so the service must return entries in the browser's file
		// order and no more of them than there are files; an extra entry makes files[index] throw.
		var browserFiles = fileInfos
			.Select((fileInfo, index) => new BrowserFileWithPath(files[index], fileInfo))
			.ToList();

		await OnSelect.InvokeAsync(browserFiles);
		Uploading = false;
		StateHasChanged();
	}
}
