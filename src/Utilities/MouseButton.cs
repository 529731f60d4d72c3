/*
 * Names mouse buttons, with Unknown as zero, the enum's default value.
 */
namespace SyriTec.DataViewer.Web.UI.Utilities;

public enum MouseButton
{
    Unknown = 0,
    Left = 1,
    Right = 2, 
    Middle = 3
}
