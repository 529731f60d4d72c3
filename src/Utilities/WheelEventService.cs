/*
 * Bridges JavaScript wheel listeners to a .NET event. Registering an element calls a global script
 * function with a reference to this service, and the script then calls NotifyWheel, which raises
 * OnWheel. Registered elements are tracked so that DisposeAsync can remove every listener before
 * releasing the reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace SyriTec.DataViewer.Web.UI.Utilities
{
    public class WheelEventService : IAsyncDisposable
    {
        protected readonly DotNetObjectReference<WheelEventService> selfReference;

        [Breezer.DependencyInjection.Inject]
        public IJSRuntime _jsRuntime { protected get; init; }

        public event EventHandler<WheelEventArgs> OnWheel;

        protected readonly HashSet<ElementReference> registeredElements = new HashSet<ElementReference>();

        public WheelEventService()
        {
            // One reference per instance, shared by every registered element.
            selfReference = DotNetObjectReference.Create(this);
        }

        [JSInvokable]
        public Task NotifyWheel(WheelEventArgs args)
        {
            OnWheel?.Invoke(this, args);

            return Task.CompletedTask;
        }

        public async Task RegisterElement(ElementReference element)
        {
            // Tracked before the script call, so an element whose registration call fails is still
            // unregistered on dispose.
            registeredElements.Add(element);
            await _jsRuntime.InvokeVoidAsync("addCtrlLimitingWheelListener", element, selfReference);
        }

        public async Task UnregisterElement(ElementReference element)
        {
            await _jsRuntime.InvokeVoidAsync("removeCtrlLimitingWheelListener", element);
            registeredElements.Remove(element);
        }

        public async ValueTask DisposeAsync()
        {
            // Copied first because UnregisterElement removes from the set during the loop.
            foreach (var element in registeredElements.ToList())
            {
                await UnregisterElement(element);
            }

            // Released only after all listeners are removed, so the script stops calling into the
            // reference before it is disposed.
            selfReference.Dispose();
        }
    }
}
