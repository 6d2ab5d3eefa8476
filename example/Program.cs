/*
 * Reports on the file named by the first command-line argument, resolved to a full path: its
 * encoding, SHA-256 digest and three dates through Utilities, then the size of its whole
 * containing folder through the DirectoryInfo extension and FormatFileSize.
 */
using System;
using System.IO;
using BelsaRex.Utils;

namespace Example
{
    /// <summary>
    /// Does a COM caller's part: creates BelsaRex.Utilities and reads each result from a property,
    /// or RetObjErr when a call returns false.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string path = Path.GetFullPath(args[0]);
            var utilities = new BelsaRex.Utilities();

            Console.WriteLine("Encoding: " + (utilities.GetFileEncoding(path) ? utilities.GetFileEncodingResult : utilities.RetObjErr));
            Console.WriteLine("SHA-256: " + (utilities.GetHashFile256(path) ? utilities.GetHashFile256Result : utilities.RetObjErr));
            // One call fills all three date properties, so they are printed only when that call
            // succeeds.
            if (utilities.GetFileDate(path))
            {
                Console.WriteLine("Created: " + utilities.CreationDate);
                Console.WriteLine("Modified: " + utilities.ModifiedDate);
                Console.WriteLine("Accessed: " + utilities.LastAccessDate);
            }
            else
            {
                Console.WriteLine("Dates: " + utilities.RetObjErr);
            }
            var folder = new FileInfo(path).Directory.GetFolderSize();
            Console.WriteLine("Folder size: " + FileExtensions.FormatFileSize(folder.Size));
        }
    }
}
