/// <summary>
/// Callback signatures: one reports a status code with its text, the other reports progress for a
/// report request.
/// </summary>
internal delegate void StatusMessageHandler(int code, string message);

internal delegate void ProgressHandler(int progress, ReportContext context, ReportRequest request, ReportFormat format);
