// Stand-in for ScottPlot.Blazor (not served here): wheel over a plot; Ctrl+wheel zooms, a plain wheel asks for the Ctrl hint.
export function listen(element, dotNet) {
    let lastHint = 0;
    const handler = e => {
        if (e.ctrlKey) {
            e.preventDefault();
            const r = element.getBoundingClientRect();
            dotNet.invokeMethodAsync('OnCtrlWheel', {
                deltaX: e.deltaX, deltaY: e.deltaY, deltaZ: e.deltaZ, deltaMode: e.deltaMode,
                clientX: e.clientX, clientY: e.clientY, offsetX: e.clientX - r.left, offsetY: e.clientY - r.top,
                ctrlKey: true, shiftKey: e.shiftKey, altKey: e.altKey, metaKey: e.metaKey, type: e.type
            });
        } else if (e.timeStamp - lastHint > 500) {
            lastHint = e.timeStamp;
            dotNet.invokeMethodAsync('OnPlainWheel');
        }
    };
    element.addEventListener('wheel', handler, { passive: false });
    element._plotWheel = handler;
}

export function unlisten(element) {
    if (element?._plotWheel) {
        element.removeEventListener('wheel', element._plotWheel);
        delete element._plotWheel;
    }
}
