/*
 * Tests the BelsaRex.Utils helpers against files written into a fresh temporary folder. They cover
 * the digests from HashToSha512, HashToSha128 and HashToMD5, and the DirectoryInfo extensions that
 * walk, size and count a folder tree. They also check FormatFileSize's unit thresholds.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using BelsaRex.Utils;
using Xunit;

namespace BelsaRex.Tests
{
    public class UtilsTests : TempFolder
    {
        [Fact]
        public void Hasher_GivesSha512Sha1AndMd5Digests()
        {
            string path = Write("abc.txt", 0x61, 0x62, 0x63);
            var hasher = new Hasher();

            // Each result's ToString gives the lowercase hex digest of the bytes written.
            Assert.Equal("ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f", hasher.HashToSha512(path).ToString());
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", hasher.HashToSha128(path).ToString());
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", hasher.HashToMD5(path).ToString());
        }

        [Fact]
        public void AllFilesAndFolders_ListsFilesFirstThenEachSubfolderBeforeItsContents()
        {
            Write("a.txt");
            Write("b.txt");
            Write(Path.Combine("sub", "c.txt"));
            Write(Path.Combine("sub", "deep", "d.txt"));

            var names = new DirectoryInfo(Dir).AllFilesAndFolders().Select(f => f.Name).ToList();

            // The test does not rely on the order of the top-level files, so it sorts them. After
            // those, the order is exact: a subfolder comes before its own files and its deeper
            // folders.
            Assert.Equal(new[] { "a.txt", "b.txt" }, names.Take(2).OrderBy(n => n));
            Assert.Equal(new[] { "sub", "c.txt", "deep", "d.txt" }, names.Skip(2));
        }

        [Fact]
        public void GetFolderSizeAndGetFileCount_WithAndWithoutSubfolders()
        {
            Write("a.txt", 1, 2, 3);
            Write(Path.Combine("sub", "b.txt"), 1, 2, 3, 4, 5);
            var dir = new DirectoryInfo(Dir);

            MyDirectoryInfo all = dir.GetFolderSize();
            MyDirectoryInfo top = dir.GetFolderSize(false);

            // With subfolders the totals are 3 + 5 = 8 bytes in 2 files; without them, only
            // a.txt's 3 bytes and 1 file count.
            Assert.Equal(8, all.Size);
            Assert.Equal(2, all.FileCount);
            Assert.Equal(3, top.Size);
            Assert.Equal(1, top.FileCount);
            Assert.Equal(2, dir.GetFileCount());
            Assert.Equal(1, dir.GetFileCount(false));
        }

        [Fact]
        public void GetFolderSize_AddsAFileOver2GiB()
        {
            Write("small.txt", 1, 2, 3);
            using (var stream = File.Create(Path.Combine(Dir, "big.bin")))
            {
                // 3L << 30 is 3,221,225,472 bytes, above int.MaxValue, so the total is correct
                // only if the sizes are added as long; the file is grown by SetLength rather than
                // written.
                stream.SetLength(3L << 30);
            }

            Assert.Equal((3L << 30) + 3, new DirectoryInfo(Dir).GetFolderSize().Size);
        }

        [Fact]
        public void FormatFileSize_UsesBytesKbAndMo()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The invariant culture fixes the decimal point, so "1.50" does not depend on the
            // machine's locale; the finally block restores the thread's culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // The divisor is 1000: 1500 gives 1.50 Kb and 2500000 gives 2.50 Mo, while 999
                // stays in bytes.
                Assert.Equal("999 Bytes", FileExtensions.FormatFileSize(999));
                Assert.Equal("1.50 Kb", FileExtensions.FormatFileSize(1500));
                Assert.Equal("2.50 Mo", FileExtensions.FormatFileSize(2500000));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
