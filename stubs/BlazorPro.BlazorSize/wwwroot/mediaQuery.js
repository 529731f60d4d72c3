// Stand-in for BlazorPro.BlazorSize (not served here): one window.matchMedia listener per query, reported to .NET.
const listening = new Set();

export function listen(dotNet, media) {
    const list = window.matchMedia(media);
    if (!listening.has(media)) {
        listening.add(media);
        list.addEventListener('change', e => dotNet.invokeMethodAsync('OnMediaChanged', media, e.matches));
    }
    return list.matches;
}
