/*
 * Shows a ReportType as a Simple/Advanced toggle through the Advanced property. The getter is true
 * only for ReportType.Advanced. The setter maps true to Advanced and false to Simple and reports
 * the new value.
 */
using SyriTec.DataViewer.Common.Enums;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;

namespace SyriTec.DataViewer.Web.UI.Components.Forms;

[Authorize]
public class EditorForReportType
        : EditorFor<ReportType>
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<OptionToggle>(0);
		builder.AddAttribute(1, "DisabledOption", "Simple");
		builder.AddAttribute(2, "EnabledOption", "Advanced");
		builder.AddAttribute(3, "Value", Advanced);
		builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Advanced = value));
		builder.AddAttribute(5, "ValueExpression", (Expression<Func<bool>>)(() => Advanced));
		builder.CloseComponent();
	}

	protected bool Advanced 
	{ 
		// Any enum value other than Advanced reads as false and shows as Simple.
		get => Value == ReportType.Advanced;
		set
		{
			Value = value ? ReportType.Advanced : ReportType.Simple;
			HandleValueChanged(Value);
		}
	}
}
