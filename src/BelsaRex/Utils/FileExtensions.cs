/*
 * Extension helpers that walk a directory tree recursively. One lazily yields every file and
 * subfolder, and two add up file counts and byte sizes. A separate formatter turns a byte count
 * into readable text using 1000-based units.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Select.HtmlToPdf;

namespace BelsaRex.Utils
{
    public static class FileExtensions
    {
        /// <summary>
        /// Yields this folder's files first, then each subfolder followed at once by its whole
        /// subtree (depth-first). It is lazy, so no folder is read until enumeration reaches it.
        /// </summary>
        public static IEnumerable<FileSystemInfo> AllFilesAndFolders(this DirectoryInfo dir)
        {
            foreach (FileInfo f in dir.GetFiles())
                yield return f;
            foreach (DirectoryInfo d in dir.GetDirectories())
            {
                yield return d;
                foreach (var o in AllFilesAndFolders(d))
                    yield return o;
            }
        }
        /// <summary>
        /// Counts and sums the files here, then adds each subfolder's totals.
        /// </summary>
        public static MyDirectoryInfo GetFolderSize(this DirectoryInfo dir, bool withSubDir = true)
        {
            MyDirectoryInfo folderSize = new MyDirectoryInfo();
            folderSize.FileCount = dir.GetFiles().Length;
            foreach (var item in dir.GetFiles())
            {
                folderSize.Size += item.Length;
            }
            if (withSubDir)
            {
                foreach (var item in dir.GetDirectories())
                {
                    // The recursive call uses the default withSubDir of true, so passing false
                    // limits only the top folder and every deeper level is always included.
                    var subFolderSize = item.GetFolderSize();
                    folderSize.Size += subFolderSize.Size;
                    folderSize.FileCount += subFolderSize.FileCount;
                }
            }
            return folderSize;
        }
        public static long GetFileCount(this DirectoryInfo dir, bool withSubDir = true)
        {
            long count = 0;

            count += dir.GetFiles().Length;
            if (withSubDir)
            {
                foreach (var item in dir.GetDirectories())
                {
                    count += item.GetFileCount();
                }
            }
            return count;
        }

        /// <summary>
        /// Steps are powers of 1000, not 1024. For example, 999 gives "999 Bytes", 1500 gives "1.50
        /// Kb" and 2500000 gives "2.50 Mo"; negative sizes fall into the bytes branch.
        /// </summary>
        public static string FormatFileSize(long size)
        {
            if (size < 1000)
            {
                return String.Format("{0} Bytes", size);
            }
            else if (size < 1000000)
            {
                return String.Format("{0:0.00} Kb", size / 1000d);
            }
            else
            {
                return String.Format("{0:0.00} Mo", size / 1000000d);
            }
        }

    }
}
