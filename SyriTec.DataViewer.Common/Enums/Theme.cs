/*
 * The two display themes; a series colour takes its dark shade only for Dark.
 */
namespace SyriTec.DataViewer.Common.Enums;

public enum Theme
{
    Light,
    Dark,
}
