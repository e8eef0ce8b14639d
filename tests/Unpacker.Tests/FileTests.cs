// Tests of what Unpacker does with the unpacked files, and of its options: recursive, flatten, skip, extensions, config, run, print.
public class FileTests
{
    /// <summary>
    /// -r unpacks docs/nested.rar where it lies, so its content shows under docs, and the nested
    /// archive itself is no longer among the files.
    /// </summary>
    [global::Xunit.Fact]
    public void RecursiveUnpacksNestedArchivesWhereTheyLieAndDeletesThem()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("tree.rar");
            run.Start("-r", "tree.rar", "-o:out");
            global::Xunit.Assert.Equal("docs/Samples/sample.txt docs/cover.jpg docs/deep/deep.txt docs/guide.txt readme.txt", run.Files("out"));
            global::Xunit.Assert.Equal("Deep inside.\n", run.Read("out/docs/deep/deep.txt"));
        }
    }

    /// <summary>
    /// -f drops every folder level; without -r the nested archive stays a plain file, so five files
    /// remain and no subfolder.
    /// </summary>
    [global::Xunit.Fact]
    public void FlattenPutsEveryFileAtTheTop()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("tree.rar");
            run.Start("-f", "tree.rar", "-o:out");
            global::Xunit.Assert.Equal("cover.jpg guide.txt nested.rar readme.txt sample.txt", run.Files("out"));
            global::Xunit.Assert.Empty(global::System.IO.Directory.GetDirectories(run.Path("out")));
        }
    }

    /// <summary>
    /// -s:samples leaves out the folder Samples and everything in it, so the match ignores case; a
    /// later -s: with nothing after the colon clears the list, which brings sample.txt back.
    /// </summary>
    [global::Xunit.Fact]
    public void SkipFoldersLeavesOutNamedFoldersInAnyCaseUntilCleared()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("tree.rar");
            run.Start("-s:samples", "tree.rar", "-o:out");
            global::Xunit.Assert.Equal("docs/cover.jpg docs/guide.txt docs/nested.rar readme.txt", run.Files("out"));
            run.Start("-s:samples", "-s:", "tree.rar", "-o:cleared");
            global::Xunit.Assert.Equal("A sample.\n", run.Read("cleared/docs/Samples/sample.txt"));
        }
    }

    /// <summary>
    /// -e takes a comma-separated list matched without regard to case, so JPG keeps cover.jpg, and
    /// nested.rar, whose extension is in neither, is dropped; with only jpg kept, docs/Samples is
    /// left empty and must be removed rather than left behind.
    /// </summary>
    [global::Xunit.Fact]
    public void ExtensionsKeepOnlyThoseFilesAndRemoveEmptiedFolders()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("tree.rar");
            run.Start("-e:txt,JPG", "tree.rar", "-o:out");
            global::Xunit.Assert.Equal("docs/Samples/sample.txt docs/cover.jpg docs/guide.txt readme.txt", run.Files("out"));
            run.Start("-e:jpg", "tree.rar", "-o:jpg");
            global::Xunit.Assert.Equal("docs/cover.jpg", run.Files("jpg"));
            global::Xunit.Assert.False(global::System.IO.Directory.Exists(run.Path("jpg/docs/Samples")));
        }
    }

    /// <summary>
    /// A -c file is read before the rest of the command line, so -f from opts is undone by the
    /// later -f-, while its -o:out still holds and the tree is kept.
    /// </summary>
    [global::Xunit.Fact]
    public void ConfigFilesAreReadBeforeTheCommandLineUnlessSkipped()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("tree.rar");
            global::System.IO.File.WriteAllText(run.Path("opts"), "-o:out\n-f\n");
            run.Start("-c:opts", "-f-", "tree.rar");
            global::Xunit.Assert.Equal("A sample.\n", run.Read("out/docs/Samples/sample.txt"));

            // With no -c, both .unpacker under HOME and .unpacker in the working folder are read
            // and their options add up: -f from one, -o:defaults from the other.
            global::System.IO.File.WriteAllText(global::System.IO.Path.Combine(run.Home, ".unpacker"), "-f\n");
            global::System.IO.File.WriteAllText(run.Path(".unpacker"), "-o:defaults\n");
            run.Start("tree.rar");
            global::Xunit.Assert.Equal("cover.jpg guide.txt nested.rar readme.txt sample.txt", run.Files("defaults"));

            // -x skips both default files, so -f does not apply and the tree is kept in skipped.
            run.Start("-x", "tree.rar", "-o:skipped");
            global::Xunit.Assert.Equal("A sample.\n", run.Read("skipped/docs/Samples/sample.txt"));

            // A -c file that does not exist stops the run with this single error line.
            global::Xunit.Assert.Equal("Error - Can't find config file: missing\n", run.Start("-c:missing", "tree.rar"));
        }
    }

    /// <summary>
    /// Each file, nested.rar included, gets a .seen file from the command with %s replaced by its
    /// path; the .seen files end up in out beside them, so the command runs on the files before
    /// they leave the work folder, and touch must be on the PATH.
    /// </summary>
    [global::Xunit.Fact]
    public void RunAfterUnpackRunsTheCommandForEachFileInTheWorkFolder()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("tree.rar");
            run.Start("-R:touch %s.seen", "tree.rar", "-o:out");
            global::Xunit.Assert.Equal("docs/Samples/sample.txt docs/Samples/sample.txt.seen docs/cover.jpg docs/cover.jpg.seen docs/guide.txt docs/guide.txt.seen docs/nested.rar docs/nested.rar.seen readme.txt readme.txt.seen", run.Files("out"));
        }
    }

    /// <summary>
    /// -y prints the options before any Processing line; tempFolder starts with unpacker- under
    /// run.Temp because the child gets TMPDIR, extensions and skip folders print as bracketed
    /// lists, and passwords go one per line.
    /// </summary>
    [global::Xunit.Fact]
    public void PrintOptionsListsThemBeforeUnpacking()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("tree.rar");
            var output = run.Start("-y", "-e:txt", "-s:samples", "-p:pw", "tree.rar", "-o:out");
            global::Xunit.Assert.StartsWith("deleteAfterUnpack: False\ntempFolder: " + global::System.IO.Path.Combine(run.Temp, "unpacker-"), output);
            global::Xunit.Assert.Contains("\nExtensions: [ txt ]\nSkip folders: [ samples ]\nPasswords:\npw\nProcessing: ", output);
        }
    }
}
