/// <summary>
/// Told how many more bytes of a file an upload has sent.
/// </summary>
public delegate void UploadStepDelegate(long bytes);
