// Global functions the UI calls through IJSRuntime: wheel and drag listeners on graph elements.
(function () {
    const wheelHandlers = new WeakMap();
    const dragHandlers = new WeakMap();

    // Ctrl + wheel over the element is kept from zooming the page and is reported to .NET instead.
    window.addCtrlLimitingWheelListener = function (element, dotNetRef) {
        if (!element || wheelHandlers.has(element)) return;
        const handler = e => {
            if (!e.ctrlKey) return;
            e.preventDefault();
            dotNetRef.invokeMethodAsync("NotifyWheel", {
                deltaX: e.deltaX, deltaY: e.deltaY, deltaZ: e.deltaZ, deltaMode: e.deltaMode,
                clientX: e.clientX, clientY: e.clientY, offsetX: e.offsetX, offsetY: e.offsetY,
                ctrlKey: e.ctrlKey, shiftKey: e.shiftKey, altKey: e.altKey, metaKey: e.metaKey, type: e.type
            });
        };
        element.addEventListener("wheel", handler, { passive: false });
        wheelHandlers.set(element, handler);
    };

    window.removeCtrlLimitingWheelListener = function (element) {
        const handler = element && wheelHandlers.get(element);
        if (!handler) return;
        element.removeEventListener("wheel", handler);
        wheelHandlers.delete(element);
    };

    // A press on the element starts a drag that follows the pointer anywhere until it is released.
    window.addGenericDragListener = function (element, dotNetRef) {
        if (!element || dragHandlers.has(element)) return;
        const move = e => dotNetRef.invokeMethodAsync("NotifyDragMove", {
            screenX: e.screenX, screenY: e.screenY, clientX: e.clientX, clientY: e.clientY,
            offsetX: e.offsetX, offsetY: e.offsetY, movementX: e.movementX, movementY: e.movementY,
            button: e.button, buttons: e.buttons, type: e.type
        });
        const up = () => {
            window.removeEventListener("pointermove", move);
            window.removeEventListener("pointerup", up);
            dotNetRef.invokeMethodAsync("NotifyDragEnd");
        };
        const down = e => {
            e.preventDefault();
            window.addEventListener("pointermove", move);
            window.addEventListener("pointerup", up);
            dotNetRef.invokeMethodAsync("NotifyDragStart");
        };
        element.addEventListener("pointerdown", down);
        dragHandlers.set(element, down);
    };

    window.removeGenericDragListener = function (element) {
        const down = element && dragHandlers.get(element);
        if (!down) return;
        element.removeEventListener("pointerdown", down);
        dragHandlers.delete(element);
    };
})();
