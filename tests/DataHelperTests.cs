/*
 * Xunit tests that pin down the observable behaviour of DataHelper: return values for good and bad
 * input, and whether its shared EXC text is empty after each call. A later successful call leaves
 * EXC empty again after an earlier failure, so each assertion on EXC checks only the call just
 * before it. The file tests use their own folder, which is created before each test and removed
 * after it.
 */
using System;
using System.IO;
using Xunit;

namespace SuchiKumi2Sin.Tests
{
    public class DataHelperTests : IDisposable
    {
        private readonly DataHelper helper = new DataHelper();
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets a fresh random
        /// folder under the temp path.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public DataHelperTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The true argument deletes recursively, so any files a test leaves behind do not stop
            // the cleanup.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MakeCombinationsListsOrderedPairsAndStopsAtLen()
        {
            // Pairs count upward like two binary digits. Length 3 holds only three of the four
            // pairs, so "1,1" is left out and EXC is set. Length 4 holds all four with no error.
            Assert.Equal(new[] { "0,0", "0,1", "1,0" }, helper.MakeCombinations(3, 2));
            Assert.NotEqual("", helper.EXC);

            Assert.Equal(new[] { "0,0", "0,1", "1,0", "1,1" }, helper.MakeCombinations(4, 2));
            Assert.Equal("", helper.EXC);
        }

        [Fact]
        public void Convert10to2GivesBinaryTextAndTwosComplement()
        {
            Assert.Equal("", helper.Convert10to2_int("abc"));
            Assert.NotEqual("", helper.EXC);
            Assert.Equal("101", helper.Convert10to2_int("5"));
            Assert.Equal("", helper.EXC);
            // -1 comes back as its 32-bit two's complement, all ones, not with a minus sign.
            Assert.Equal(new string('1', 32), helper.Convert10to2_int("-1"));

            Assert.Equal("", helper.Convert10to2_long("abc"));
            Assert.NotEqual("", helper.EXC);
            // 4294967296 is 2^32, so its binary form is a 1 followed by 32 zeros.
            Assert.Equal("1" + new string('0', 32), helper.Convert10to2_long("4294967296"));
            Assert.Equal("", helper.EXC);
            Assert.Equal(new string('1', 64), helper.Convert10to2_long("-1"));
        }

        [Fact]
        public void Convert2to10ReadsBinaryTextAndKeepsWhatWasRead()
        {
            Assert.Equal(5, helper.Convert2to10_int("101"));
            Assert.Equal(new[] { 1, 2 }, helper.Convert2to10_int(new[] { "1", "10" }));
            Assert.Equal("", helper.EXC);

            // "2" is not binary and gives 0. "11" after it also stays 0, so reading stops at the
            // first bad entry and the rest keep their defaults.
            Assert.Equal(new[] { 1, 0, 0 }, helper.Convert2to10_int(new[] { "1", "2", "11" }));
            Assert.NotEqual("", helper.EXC);
        }

        [Fact]
        public void ZeroPlusLeftPadsButNeverCuts()
        {
            Assert.Equal("00000101", helper.Zero_PlusLeft("101", 8));
            Assert.Equal("123456", helper.Zero_PlusLeft("123456", 3));
        }

        [Fact]
        public void ByteArrayMakeDropsTheRemainder()
        {
            // 20 digits make two full 8-digit chunks, and the trailing "1111" is discarded without
            // an error.
            Assert.Equal(new[] { "00000001", "00000010" }, helper.ByteArrayMake("0000000100000010" + "1111", 8));
        }

        [Fact]
        public void ArrayNoGetCountsEntriesBeforeTheFirstEmptyOne()
        {
            // Both null and "" end the count.
            Assert.Equal(2, helper.ArrayNoGet(new[] { "a", "b", null, "c" }));
            Assert.Equal(1, helper.ArrayNoGet(new[] { "a", "" }));
            Assert.Equal(2, helper.ArrayNoGet(new[] { "a", "b" }));
            Assert.Equal(0, helper.ArrayNoGet(new string[0]));

            // For int arrays, 0 plays the role of the empty entry.
            Assert.Equal(2, helper.ArrayNoGet(new[] { 7, 8, 0, 9 }));
            Assert.Equal(3, helper.ArrayNoGet(new[] { 7, 8, 9 }));
        }

        [Fact]
        public void ReSizuArrayCopiesAndKeepsDefaultsPastTheSource()
        {
            Assert.Equal(new[] { "a", "b" }, helper.ReSizuArray(new[] { "a", "b", "c" }, 2));
            Assert.Equal("", helper.EXC);

            // Growing from 2 to 3 leaves the extra slot at 0 and sets EXC. Shrinking in the
            // earlier call raised no error.
            Assert.Equal(new[] { 1, 2, 0 }, helper.ReSizuArray(new[] { 1, 2 }, 3));
            Assert.NotEqual("", helper.EXC);
        }

        [Fact]
        public void IntDataToByteArraySplitsIntoBigEndianBytesAndByteToIntJoinsThem()
        {
            // 258 = 1*256 + 2, so the big-endian bytes are 0,0,1,2. -1 becomes four 255s.
            Assert.Equal(new[] { 0, 0, 1, 2 }, helper.IntDataToByteArray(258));
            Assert.Equal(new[] { 0, 0, 1, 2, 255, 255, 255, 255 }, helper.IntDataToByteArray(new[] { 258, -1 }));
            Assert.Equal("", helper.EXC);

            Assert.Equal(258, helper.ByteToInt(new[] { 0, 0, 1, 2 }));
            Assert.Equal(-1, helper.ByteToInt(new[] { 255, 255, 255, 255 }));
            Assert.Equal("", helper.EXC);

            // Fewer than four bytes gives 0 and sets EXC.
            Assert.Equal(0, helper.ByteToInt(new[] { 1, 2 }));
            Assert.NotEqual("", helper.EXC);
        }

        [Fact]
        public void FilesAreWrittenWithBomMeasuredAndRead()
        {
            string path = Path.Combine(folder, "data.txt");
            helper.StringEmptyWrite(path, "a long first text");
            // Writing over the longer first text must leave only the new content. The length of 6
            // checked below proves nothing of the old text remains.
            helper.StringEmptyWrite(path, "A\u00e9");
            Assert.Equal("", helper.EXC);

            long length = helper.FileLength(path);
            // 6 bytes = the 3-byte UTF-8 BOM, 0x41 for 'A' and two bytes (C3 A9) for é.
            Assert.Equal(6, length);
            Assert.Equal(new[] { 0xEF, 0xBB, 0xBF, 0x41, 0xC3, 0xA9 }, helper.ByteReadFile(path, new int[length]));
            // A buffer one byte too large is not an error; its spare slot stays 0.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF, 0x41, 0xC3, 0xA9, 0 }, helper.ByteReadFile(path, new byte[7]));
            Assert.Equal("", helper.EXC);

            // Reads must still succeed while another read handle holds the file open.
            using (File.OpenRead(path))
            {
                Assert.Equal(new[] { 0xEF, 0xBB, 0xBF, 0x41, 0xC3, 0xA9 }, helper.ByteReadFile(path, new int[length]));
                Assert.Equal("", helper.EXC);
                Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF, 0x41, 0xC3, 0xA9 }, helper.ByteReadFile(path, new byte[length]));
                Assert.Equal("", helper.EXC);
            }
        }

        [Fact]
        public void FileErrorsSetExcAndLeaveTheFileFree()
        {
            string missing = Path.Combine(folder, "missing.txt");
            Assert.Equal(0, helper.FileLength(missing));
            Assert.NotEqual("", helper.EXC);
            helper.StringEmptyWrite(Path.Combine(missing, "x.txt"), "x");
            Assert.NotEqual("", helper.EXC);

            string path = Path.Combine(folder, "data.txt");
            File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6 });
            // A buffer smaller than the file returns the leading bytes and sets EXC.
            Assert.Equal(new[] { 1, 2 }, helper.ByteReadFile(path, new int[2]));
            Assert.NotEqual("", helper.EXC);
            Assert.Equal(new byte[] { 1, 2 }, helper.ByteReadFile(path, new byte[2]));
            Assert.NotEqual("", helper.EXC);

            // After those failed reads, a correctly sized read and a write both succeed. So the
            // failures did not leave the file locked.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, helper.ByteReadFile(path, new int[helper.FileLength(path)]));
            Assert.Equal("", helper.EXC);
            helper.StringEmptyWrite(path, "x");
            Assert.Equal("", helper.EXC);
        }

        [Fact]
        public void PathnameHoldsTheStartFolder()
        {
            Assert.Equal(Path.GetDirectoryName(Path.GetFullPath(Environment.GetCommandLineArgs()[0])), helper.PATHNAME);
        }
    }
}
