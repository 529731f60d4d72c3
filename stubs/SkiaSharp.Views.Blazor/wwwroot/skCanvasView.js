// Stand-in for SkiaSharp.Views.Blazor (not served here): reports an element's CSS size (and its changes) to .NET.
function size(element) {
    const r = element.getBoundingClientRect();
    return [r.width, r.height, window.devicePixelRatio || 1];
}

export function observe(element, dotNet) {
    let timer = 0;
    let last = size(element).join();
    element._skObserver = new ResizeObserver(() => {
        clearTimeout(timer);
        timer = setTimeout(() => {
            const now = size(element);
            if (now.join() !== last) {
                last = now.join();
                dotNet.invokeMethodAsync('OnResize', now[0], now[1], now[2]);
            }
        }, 100);
    });
    element._skObserver.observe(element);
    return size(element);
}

export function unobserve(element) {
    element?._skObserver?.disconnect();
}
