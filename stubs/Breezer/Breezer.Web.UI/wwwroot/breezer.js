// Stand-in for Breezer.Web.UI (not served here): the browser helpers behind the library's JS interop.
export function rect(el) {
    const r = el.getBoundingClientRect();
    return { left: r.left, top: r.top, right: r.right, bottom: r.bottom, width: r.width, height: r.height, x: r.x, y: r.y };
}

export function invoke(el, name) {
    el[name]();
}

export function innerSize() {
    return { width: window.innerWidth, height: window.innerHeight };
}

let resizeHandler = null;
export function watchResize(dotNet) {
    unwatchResize();
    let timer;
    resizeHandler = () => {
        clearTimeout(timer);
        timer = setTimeout(() => dotNet.invokeMethodAsync('OnResize', window.innerWidth, window.innerHeight), 100);
    };
    window.addEventListener('resize', resizeHandler);
}

export function unwatchResize() {
    if (resizeHandler) window.removeEventListener('resize', resizeHandler);
    resizeHandler = null;
}

const observers = new WeakMap();
export function observeVisible(el, dotNet) {
    unobserveVisible(el);
    const observer = new IntersectionObserver(entries => {
        if (entries.some(e => e.isIntersecting)) dotNet.invokeMethodAsync('OnVisible');
    });
    observer.observe(el);
    observers.set(el, observer);
}

export function unobserveVisible(el) {
    observers.get(el)?.disconnect();
    observers.delete(el);
}

export async function downloadFile(fileName, mimeType, streamRef) {
    const buffer = await streamRef.arrayBuffer();
    const url = URL.createObjectURL(new Blob([buffer], { type: mimeType }));
    const a = document.createElement('a');
    a.href = url;
    a.download = fileName;
    document.body.appendChild(a);
    a.click();
    a.remove();
    URL.revokeObjectURL(url);
}
