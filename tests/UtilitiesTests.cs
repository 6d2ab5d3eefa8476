/*
 * Tests the contract Utilities offers COM callers: each method returns a bool, leaves its result
 * in a property and puts failure text in RetObjErr. xUnit builds a new instance for each test, so
 * every test gets its own Utilities and, through TempFolder, its own temporary folder. The cases
 * cover local and UTC file dates, the SHA-256 digest, and detecting and converting ANSI and UTF-8.
 * They also check how a failure affects properties and errors left by earlier calls.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace BelsaRex.Tests
{
    public class UtilitiesTests : TempFolder
    {
        /// <summary>
        /// The initializer runs once per test instance, so nothing carries over between tests;
        /// within a test, later calls do see what earlier calls left.
        /// </summary>
        private readonly Utilities _utilities = new Utilities();
        private static readonly byte[] Abc = Encoding.ASCII.GetBytes("abc");

        [Fact]
        public void SetFileModifiedDate_LocalAndUtc_AreReadBackByGetFileDate()
        {
            string path = Write("a.txt", Abc);
            // A COM date carries no kind; the test command runs in a zone other than UTC, so local
            // and UTC differ.
            var date = new DateTime(2020, 1, 2, 3, 4, 5);

            Assert.True(_utilities.SetFileModifiedDate(path, date));
            Assert.True(_utilities.GetFileDate(path));
            Assert.Equal(date, _utilities.ModifiedDate);
            // GetFileDate also records the path it read in LastFileProcessed.
            Assert.Equal(path, _utilities.LastFileProcessed);

            Assert.True(_utilities.SetFileModifiedUtcDate(path, date));
            Assert.True(_utilities.GetFileDate(path));
            // DateTime equality ignores Kind, so the unspecified date matches whatever kind the
            // property returns; each setter is checked only against its own property.
            Assert.Equal(date, _utilities.ModifiedUtcDate);
        }

        [Fact]
        public void GetFileDate_MissingFile_ReturnsFalseAndKeepsEarlierDates()
        {
            string path = Write("a.txt", Abc);
            // A known UTC time is set and read first, so the later failing call can be shown to
            // leave it in place.
            _utilities.SetFileModifiedUtcDate(path, new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc));
            _utilities.GetFileDate(path);
            string missing = Path.Combine(Dir, "missing.txt");

            // A missing file fails with the path followed by " not found." and does not clear the
            // date properties.
            Assert.False(_utilities.GetFileDate(missing));
            Assert.Equal(missing + " not found.", _utilities.RetObjErr);
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc), _utilities.ModifiedUtcDate);
        }

        [Fact]
        public void SetFileCreationDate_ExistingFileSucceedsAndMissingFolderFails()
        {
            string path = Write("a.txt", Abc);
            // The parent folder does not exist, so both creation-time setters fail; only that
            // RetObjErr is non-empty is checked, not its text.
            string inMissingFolder = Path.Combine(Dir, "nofolder", "a.txt");

            Assert.True(_utilities.SetFileCreationDate(path, new DateTime(2020, 1, 2)));
            Assert.True(_utilities.SetFileCreationUtcDate(path, new DateTime(2020, 1, 2, 0, 0, 0, DateTimeKind.Utc)));
            Assert.False(_utilities.SetFileCreationDate(inMissingFolder, new DateTime(2020, 1, 2)));
            Assert.NotEmpty(_utilities.RetObjErr);
            Assert.False(_utilities.SetFileCreationUtcDate(inMissingFolder, new DateTime(2020, 1, 2, 0, 0, 0, DateTimeKind.Utc)));
            Assert.NotEmpty(_utilities.RetObjErr);
        }

        [Fact]
        public void GetHashFile256_GivesDigestThenEmptiesItOnMissingFile()
        {
            string path = Write("a.txt", Abc);

            Assert.True(_utilities.GetHashFile256(path));
            // The expected lowercase hex digest of the three bytes written, with no separators.
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", _utilities.GetHashFile256Result);

            // Unlike the date properties, the digest property is emptied on failure rather than
            // keeping the earlier value.
            Assert.False(_utilities.GetHashFile256(Path.Combine(Dir, "missing.txt")));
            Assert.Equal("", _utilities.GetHashFile256Result);
            Assert.NotEmpty(_utilities.RetObjErr);
        }

        [Fact]
        public void GetFileEncoding_TellsUtf8Utf8BomAndAnsi()
        {
            // Pure ASCII has no byte above 0x7F, so it is valid UTF-8 and is reported as UTF8, not
            // ANSI.
            Assert.True(_utilities.GetFileEncoding(Write("ascii.txt", Abc)));
            Assert.Equal("UTF8", _utilities.GetFileEncodingResult);
            // EF BB BF is the UTF-8 byte order mark, and the bytes after it are valid UTF-8 (C3 A9
            // is one two-byte sequence).
            Assert.True(_utilities.GetFileEncoding(Write("bom.txt", 0xEF, 0xBB, 0xBF, 0x63, 0xC3, 0xA9)));
            Assert.Equal("UTF8BOM", _utilities.GetFileEncodingResult);
            // 0xE9 has no continuation byte after it, so it is not valid UTF-8 and the file is
            // classed ANSI.
            Assert.True(_utilities.GetFileEncoding(Write("ansi.txt", 0x63, 0xE9)));
            Assert.Equal("ANSI", _utilities.GetFileEncodingResult);
            // A byte order mark followed by invalid UTF-8 still gives ANSI, so the mark alone does
            // not decide the result.
            Assert.True(_utilities.GetFileEncoding(Write("badbom.txt", 0xEF, 0xBB, 0xBF, 0x63, 0xE9)));
            Assert.Equal("ANSI", _utilities.GetFileEncodingResult);

            // A missing file gives the fixed text "Bad Path", not the path-specific message that
            // GetFileDate uses.
            Assert.False(_utilities.GetFileEncoding(Path.Combine(Dir, "missing.txt")));
            Assert.Equal("Bad Path", _utilities.RetObjErr);
        }

        [Fact]
        public void SetFileEncoding_ConvertsBetweenAnsiAndUtf8()
        {
            string ansi = Write("ansi.txt", 0x63, 0xE9);
            string utf8 = Write("utf8.txt", 0x63, 0xC3, 0xA9);
            string bom = Write("bom.txt", 0xEF, 0xBB, 0xBF, 0x63, 0xC3, 0xA9);

            // The lowercase "utf8" is accepted as a target; the single byte E9 becomes C3 A9, and
            // no byte order mark is added.
            Assert.True(_utilities.SetFileEncoding(ansi, "utf8"));
            Assert.Equal(new byte[] { 0x63, 0xC3, 0xA9 }, File.ReadAllBytes(ansi));
            Assert.True(_utilities.SetFileEncoding(utf8, "ANSI"));
            Assert.Equal(new byte[] { 0x63, 0xE9 }, File.ReadAllBytes(utf8));
            // Converting a file with a byte order mark to UTF8 only drops the three-byte mark,
            // because the rest is already UTF-8.
            Assert.True(_utilities.SetFileEncoding(bom, "UTF8"));
            Assert.Equal(new byte[] { 0x63, 0xC3, 0xA9 }, File.ReadAllBytes(bom));
        }

        [Fact]
        public void SetFileEncoding_RefusesInvalidTargetMissingFileAndSameEncoding()
        {
            string utf8 = Write("utf8.txt", Abc);

            // UTF8BOM can be a detection result but is refused as a target, and an unknown name
            // fails with the same text.
            Assert.False(_utilities.SetFileEncoding(utf8, "UTF8BOM"));
            Assert.Equal("Invalid Encoding", _utilities.RetObjErr);
            Assert.False(_utilities.SetFileEncoding(utf8, "EBCDIC"));
            Assert.Equal("Invalid Encoding", _utilities.RetObjErr);
            Assert.False(_utilities.SetFileEncoding(Path.Combine(Dir, "missing.txt"), "ANSI"));
            Assert.NotEmpty(_utilities.RetObjErr);
            // Asking for the file's current encoding fails with a message and leaves the bytes
            // unchanged, as the last assertion checks.
            Assert.False(_utilities.SetFileEncoding(utf8, "UTF8"));
            Assert.Equal("No conversion, Encoding is already UTF8", _utilities.RetObjErr);
            Assert.Equal(Abc, File.ReadAllBytes(utf8));
        }

        [Fact]
        public void EncodingCalls_ClearAnEarlierCallsError()
        {
            string path = Write("ansi.txt", 0x63, 0xE9);
            string missing = Path.Combine(Dir, "missing.txt");

            // The failing date call leaves text in RetObjErr; each successful encoding call must
            // reset it to empty so that no stale error from another method remains.
            _utilities.GetFileDate(missing);
            Assert.True(_utilities.GetFileEncoding(path));
            Assert.Equal("", _utilities.RetObjErr);

            _utilities.GetFileDate(missing);
            Assert.True(_utilities.SetFileEncoding(path, "UTF8"));
            Assert.Equal("", _utilities.RetObjErr);
        }
    }
}
