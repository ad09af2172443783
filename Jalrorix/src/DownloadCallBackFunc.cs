namespace Jalrorix
{
    /// <summary>
    /// Gets the percent of a download done so far.
    /// </summary>
    public delegate void DownloadCallBackFunc(int percent);
}
