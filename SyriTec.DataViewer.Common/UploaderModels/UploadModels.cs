namespace SyriTec.DataViewer.Common.UploaderModels;

/// <summary>
/// The files of one controller folder the UI may upload. The server answers with the subset not
/// yet stored (compared by Path, BytesLength and LastWriteTimeUtc), or sets ExceptionType to refuse.
/// </summary>
public class UploadPlan
{
    public string ControllerNumber { get; set; }

    public List<UploadPlanFile> UploadFiles { get; set; } = new();

    public UploadPlanExceptionType? ExceptionType { get; set; }
}

public class UploadPlanFile
{
    /// <summary>Path relative to the controller folder, '/'-separated.</summary>
    public string Path { get; set; }

    public DateTime LastWriteTimeUtc { get; set; }

    public long BytesLength { get; set; }
}

public enum UploadPlanExceptionType
{
    PermissionDenied,
    ControllerDeleting,
}

public class UploadPlanException : Exception
{
    public UploadPlanExceptionType Type { get; set; }
}

public static class UploadConstants
{
    /// <summary>Largest file the UI will read for upload (1 GiB).</summary>
    public const long MaxUploadBytes = 1L << 30;
}
