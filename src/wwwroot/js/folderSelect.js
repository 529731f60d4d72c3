// Folder upload helpers for FolderSelectService.

// The files of a folder <input>, in the input's own order, with each file's path inside the folder.
export function SelectDirectory(inputElement) {
    return Array.from(inputElement.files || []).map(f => ({
        name: f.name,
        type: f.type,
        lastModified: f.lastModified,
        size: f.size,
        webkitRelativePath: f.webkitRelativePath
    }));
}

function warnOnClose(e) {
    e.preventDefault();
    e.returnValue = "";
}

export function addCloseWarningEventListener() {
    window.addEventListener("beforeunload", warnOnClose);
}

export function removeCloseWarningEventListener() {
    window.removeEventListener("beforeunload", warnOnClose);
}
