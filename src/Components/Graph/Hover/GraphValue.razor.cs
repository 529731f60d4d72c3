/*
 * Renders one series row: the short name, or the name when no short name is set, then min, mean
 * and max formatted with the series precision. When no value is given, each of the three shows
 * "-". Primary rows also carry the series colour as a CSS variable.
 */
using SyriTec.DataViewer.Web.UI.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Hover;

[Authorize]
public class GraphValue : ComponentBase {
	
	[Parameter]
	public GraphSeries Series { get; set; } = null!;

	[Parameter]
	public GraphSeriesDisplayValue? Value { get; set; } = null!;
	
	[Parameter]
	public bool Primary { get; set; } = true;

	/// <summary>
	/// Only primary rows set --param-color from DisplayColour; non-primary rows get an empty style.
	/// </summary>
	private string Style => Primary ? $"--param-color: {Series.DisplayColour};" : "";
	
	/// <summary>
	/// A null Value shows "-" in all three cells rather than calling PrecisionFormatter.
	/// </summary>
	private string Min => Value == null ? "-" : PrecisionFormatter.Format(Value.Min, Series.Precision);
	private string Mean => Value == null ? "-" : PrecisionFormatter.Format(Value.Mean, Series.Precision);
	private string Max => Value == null ? "-" : PrecisionFormatter.Format(Value.Max, Series.Precision);

	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		builder.OpenElement(0, "parameter");
		builder.AddAttribute(1, "style", Style);
		builder.AddAttribute(2, "primary", Primary);
		builder.OpenElement(3, "parameter-name");
		builder.AddContent(4, Series.ShortName ?? Series.Name);
		builder.CloseElement();
		builder.AddMarkupContent(5, "\r\n    ");
		builder.OpenElement(6, "min");
		builder.AddContent(7, Min);
		builder.CloseElement();
		builder.AddMarkupContent(8, "\r\n    ");
		builder.OpenElement(9, "mean");
		builder.AddContent(10, Mean);
		builder.CloseElement();
		builder.AddMarkupContent(11, "\r\n    ");
		builder.OpenElement(12, "max");
		builder.AddContent(13, Max);
		builder.CloseElement();
		builder.CloseElement();
	}
}
