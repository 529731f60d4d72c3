/*
 * Bridges browser drag gestures on chosen elements to .NET events. RegisterElement asks JavaScript
 * to attach a listener that receives a reference to this service; the script then calls the
 * JSInvokable Notify methods, which raise the start, move and end events for subscribers. The
 * registered elements are kept in a set so DisposeAsync can detach each listener, and the runtime
 * must be injected before any element is registered.
 */
using Breezer.DependencyInjection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace SyriTec.DataViewer.Web.UI.Utilities;

/// <summary>
/// Filled from the data the script passes to NotifyDragMove.
/// </summary>
public class GenericDragEventArgs: MouseEventArgs
{
    public double ScreenX { get; set; }
    public double ScreenY { get; set; }
    public double OffsetX { get; set; }
    public double OffsetY { get; set; }
    public double MovementX { get; set; }
    public double MovementY { get; set; }
}

public class GenericDragEventService: IAsyncDisposable
{
    protected readonly DotNetObjectReference<GenericDragEventService> selfReference;

    [Breezer.DependencyInjection.Inject]
    public IJSRuntime _jsRuntime { protected get; init; } = null!;
    
    public event EventHandler<GenericDragEventArgs>? OnGenericDragMove;
    public event EventHandler? OnGenericDragStart;
    public event EventHandler? OnGenericDragEnd;
    protected readonly HashSet<ElementReference> genericDragElements = new();

    public GenericDragEventService()
    {
        selfReference = DotNetObjectReference.Create(this);
    }

    [JSInvokable]
    public Task NotifyDragStart()
    {
        OnGenericDragStart?.Invoke(this, EventArgs.Empty);
        return Task.CompletedTask;
    }

    [JSInvokable]
    public Task NotifyDragEnd()
    {
        OnGenericDragEnd?.Invoke(this, EventArgs.Empty);
        return Task.CompletedTask;
    }

    [JSInvokable]
    public Task NotifyDragMove(GenericDragEventArgs args)
    {
        OnGenericDragMove?.Invoke(this, args);
        return Task.CompletedTask;
    }

    public async Task RegisterElement(ElementReference element)
    {
        genericDragElements.Add(element);
        await _jsRuntime.InvokeVoidAsync("addGenericDragListener", element, selfReference);
    }

    public async Task UnregisterElement(ElementReference element)
    {
        await _jsRuntime.InvokeVoidAsync("removeGenericDragListener", element);
        genericDragElements.Remove(element);
    }

    public async ValueTask DisposeAsync()
    {
        // Iterates over a copy because UnregisterElement removes from the set, which would
        // otherwise change it during enumeration.
        foreach (var element in genericDragElements.ToList())
        {
            await UnregisterElement(element);
        }
    }
}
