/*
 * The result of GetFolderSize: total bytes and file count, both 64-bit.
 */
namespace BelsaRex.Utils
{
    public class MyDirectoryInfo
    {
        public long Size { get; set; }
        public long FileCount { get; set; }
    }
}
