/*
 * Filter for controller lists; adds nothing to the inherited keywords filter.
 */
using Breezer.Web.Shared.Models.Filtering;

namespace SyriTec.DataViewer.Web.Shared.Models;

public class ControllerFilterModel : KeywordsFilterModel
{
}
