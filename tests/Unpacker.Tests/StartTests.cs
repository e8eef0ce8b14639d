// Tests of starting Unpacker: usage, plain unpacking, argument errors.
public class StartTests
{
    /// <summary>
    /// With no arguments only the usage is printed; the test checks its first words and the -v
    /// line.
    /// </summary>
    [global::Xunit.Fact]
    public void NoArgumentsPrintsUsage()
    {
        using (var run = new UnpackerRun())
        {
            var output = run.Start();
            global::Xunit.Assert.StartsWith("Unpacker v1.0", output);
            global::Xunit.Assert.Contains("  -v - verbose", output);
        }
    }

    /// <summary>
    /// Two archives in one run go into one output folder, and run.Temp, the child's TMPDIR, ends
    /// empty, so the work folder has been removed; binary files are compared by CRC-32.
    /// </summary>
    [global::Xunit.Fact]
    public void UnpacksEachArchiveWithFoldersIntoOutputAndRemovesWorkFolder()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("tree.rar", "set.part1.rar", "set.part2.rar", "set.part3.rar");
            var output = run.Start("tree.rar", "set.part1.rar", "-o:out");
            global::Xunit.Assert.EndsWith("Otovo!\n", output);
            global::Xunit.Assert.Equal("Read me first.\n", run.Read("out/readme.txt"));
            global::Xunit.Assert.Equal("The guide.\n", run.Read("out/docs/guide.txt"));
            global::Xunit.Assert.Equal("A sample.\n", run.Read("out/docs/Samples/sample.txt"));
            global::Xunit.Assert.Equal(0xa8b6b393u, run.Crc("out/docs/cover.jpg"));
            global::Xunit.Assert.Equal(0x47c6e074u, run.Crc("out/docs/nested.rar"));
            global::Xunit.Assert.Equal("Small.\n", run.Read("out/small.txt"));
            global::Xunit.Assert.Equal(0xe39ace58u, run.Crc("out/big.bin"));
            global::Xunit.Assert.Empty(global::System.IO.Directory.GetFileSystemEntries(run.Temp));

            // Without -o the files land in the working folder itself.
            run.Start("tree.rar");
            global::Xunit.Assert.Equal("Read me first.\n", run.Read("readme.txt"));
            global::Xunit.Assert.Equal("A sample.\n", run.Read("docs/Samples/sample.txt"));
        }
    }

    /// <summary>
    /// Each bad argument yields exactly one error line: an unknown dash option, a name that is no
    /// existing file, -o: with an empty value, and options with no archive.
    /// </summary>
    [global::Xunit.Theory]
    [global::Xunit.InlineData("Error - Unknown option -q", "-q")]
    [global::Xunit.InlineData("Error - Unknown file nofile.rar", "nofile.rar")]
    [global::Xunit.InlineData("Error - Incorrect option: -o:", "-o:")]
    [global::Xunit.InlineData("Error - Archive name not defined", "-d")]
    public void ArgumentErrorsArePrinted(string error, string arg)
    {
        using (var run = new UnpackerRun())
        {
            global::Xunit.Assert.Equal(error + "\n", run.Start(arg));
        }
    }
}
