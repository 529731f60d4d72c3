// Stand-in for Breezer.Web.UI (not served here): JS interop — the library's module, element helpers and a base for app interop services.
using System.Runtime.CompilerServices;
using Breezer.Web.UI.Interop.JsModels;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Breezer.Web.UI.Interop
{
    /// <summary>The library's JS module (wwwroot/breezer.js), imported once per JS runtime (i.e. per circuit).</summary>
    /// <remarks>
    /// The library's own interop is best effort (measurements, listeners): failures while prerendering, without a
    /// browser or after a disconnect are ignored rather than breaking rendering.
    /// </remarks>
    public static class BreezerJs
    {
        public const string ModulePath = "./_content/Breezer.Web.UI/breezer.js";
        private static readonly ConditionalWeakTable<IJSRuntime, Task<IJSObjectReference>> Modules = new();

        public static Task<IJSObjectReference> Module(IJSRuntime runtime)
        {
            lock (Modules)
            {
                if (!Modules.TryGetValue(runtime, out var module) || module.IsFaulted || module.IsCanceled)
                {
                    module = runtime.InvokeAsync<IJSObjectReference>("import", ModulePath).AsTask();
                    Modules.AddOrUpdate(runtime, module);
                }
                return module;
            }
        }
    }
}

namespace Breezer.Web.UI.Interop.JsModels
{
    /// <summary>An element's DOMRect.</summary>
    public class BoundingClientRect
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace Breezer.Web.UI.Interop.Utilities
{
    public static class ElementInteropExtensions
    {
        private static readonly AsyncLocal<IJSRuntime> Current = new();
        private static IJSRuntime _last;

        /// <summary>Makes <paramref name="runtime"/> the one the element helpers use (on this call path).</summary>
        public static void Init(this IJSRuntime runtime)
        {
            Current.Value = runtime;
            _last = runtime;
        }

        /// <summary>The element's bounding rectangle; all zeros when JS is unavailable.</summary>
        public static async Task<BoundingClientRect> GetBoundingClientRect(this ElementReference element)
        {
            try
            {
                var module = await BreezerJs.Module(RuntimeFor(element));
                return await module.InvokeAsync<BoundingClientRect>("rect", element);
            }
            catch (Exception)
            {
                return new BoundingClientRect();
            }
        }

        /// <summary>Calls a method of the element, e.g. "click".</summary>
        public static async Task InvokeInterop(this ElementReference element, string methodName)
        {
            try
            {
                var module = await BreezerJs.Module(RuntimeFor(element));
                await module.InvokeVoidAsync("invoke", element, methodName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs <paramref name="body"/> for every item, at most <paramref name="degreeOfParallelism"/> at a time,
        /// on the caller's synchronization context (a component's dispatcher), so bodies may re-render.
        /// </summary>
        public static async Task ForEachAsync<T>(this IEnumerable<T> items, int degreeOfParallelism, Func<T, Task> body)
        {
            using var gate = new SemaphoreSlim(Math.Max(1, degreeOfParallelism));
            await Task.WhenAll(items.Select(async item =>
            {
                await gate.WaitAsync();
                try { await body(item); }
                finally { gate.Release(); }
            }));
        }

        // The element's own renderer knows its runtime; otherwise the one given to Init.
        private static IJSRuntime RuntimeFor(ElementReference element) =>
            element.Context?.GetType().GetProperty("JSRuntime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                ?.GetValue(element.Context) as IJSRuntime
            ?? Current.Value ?? _last ?? throw new InvalidOperationException("Call IJSRuntime.Init() before using element interop.");
    }
}

namespace Breezer.Web.UI.Interop.Services
{
    /// <summary>Base of an application service backed by its own JS module (<see cref="JsFilename"/>).</summary>
    public abstract class BaseJsInteropService : IAsyncDisposable
    {
        protected IJSObjectReference module;

        [Breezer.DependencyInjection.Inject]
        public IJSRuntime JsRuntime { protected get; init; }

        protected abstract string JsFilename { get; }

        /// <summary>Imports the module once; safe to call before every call.</summary>
        protected async Task LoadModule() => module ??= await JsRuntime.InvokeAsync<IJSObjectReference>("import", JsFilename);

        public async ValueTask DisposeAsync()
        {
            try
            {
                if (module != null)
                    await module.DisposeAsync();
            }
            catch (Exception)
            {
            }
        }
    }
}
