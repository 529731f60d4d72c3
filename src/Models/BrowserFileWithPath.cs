/*
 * Pairs a browser-supplied file with its FileItem, so both travel together as one immutable value.
 */
using SyriTec.DataViewer.Web.UI.Services;
using Microsoft.AspNetCore.Components.Forms;

namespace SyriTec.DataViewer.Web.UI.Models;

public record BrowserFileWithPath(IBrowserFile BrowserFile, FileItem Info);
