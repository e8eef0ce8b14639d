// Tests of what Unpacker does with archives: volumes, delete, backup, temp folder, passwords, verbose.
public class ArchiveTests
{
    /// <summary>
    /// Only the first volume is named, yet the expected output names all three in order before
    /// Otovo!, so a volume that is missed, repeated or announced late fails the exact comparison;
    /// big.bin is checked by CRC-32 because it is binary.
    /// </summary>
    [global::Xunit.Fact]
    public void MultiVolumeSetIsUnpackedWholeAndEachVolumeProcessed()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("set.part1.rar", "set.part2.rar", "set.part3.rar");
            var output = run.Start("set.part1.rar", "-o:out");
            // The expected text uses \n line ends, so these exact comparisons hold only where the
            // console writes \n.
            global::Xunit.Assert.Equal("Processing: " + run.Path("set.part1.rar") + "\nProcessing: " + run.Path("set.part2.rar") + "\nProcessing: " + run.Path("set.part3.rar") + "\nOtovo!\n", output);
            global::Xunit.Assert.Equal("Small.\n", run.Read("out/small.txt"));
            global::Xunit.Assert.Equal(0xe39ace58u, run.Crc("out/big.bin"));
        }
    }

    /// <summary>
    /// Options are taken in order and a later one wins: -d followed by -d- leaves all three
    /// volumes, while -d alone removes every volume and the files from them are still unpacked.
    /// </summary>
    [global::Xunit.Fact]
    public void DeleteRemovesEveryVolumeUnlessTurnedOff()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("set.part1.rar", "set.part2.rar", "set.part3.rar");
            run.Start("-d", "-d-", "set.part1.rar", "-o:kept");
            global::Xunit.Assert.Equal(3, global::System.IO.Directory.GetFiles(run.Work, "set.part*.rar").Length);
            run.Start("-d", "set.part1.rar", "-o:out");
            global::Xunit.Assert.Empty(global::System.IO.Directory.GetFiles(run.Work, "set.part*.rar"));
            global::Xunit.Assert.Equal("Small.\n", run.Read("out/small.txt"));
        }
    }

    /// <summary>
    /// The backup folder does not exist beforehand, so Unpacker creates it; with -b set, -d does
    /// not leave the volumes deleted, and all three end up in backup.
    /// </summary>
    [global::Xunit.Fact]
    public void BackupMovesEveryVolumeIntoNewFolderEvenWithDelete()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("set.part1.rar", "set.part2.rar", "set.part3.rar");
            run.Start("-b:backup", "-d", "set.part1.rar", "-o:out");
            global::Xunit.Assert.Empty(global::System.IO.Directory.GetFiles(run.Work, "set.part*.rar"));
            global::Xunit.Assert.Equal(3, global::System.IO.Directory.GetFiles(run.Path("backup"), "set.part*.rar").Length);
        }
    }

    /// <summary>
    /// -t names a folder that must already exist, so the test creates work first; the unpacker-
    /// prefixed folder made inside it is gone after the run, leaving work empty, and -y prints the
    /// chosen temp folder so its place can be checked.
    /// </summary>
    [global::Xunit.Fact]
    public void TempFolderHoldsTheWorkFolderAndMustExist()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("tree.rar");
            global::System.IO.Directory.CreateDirectory(run.Path("work"));
            var output = run.Start("-y", "-t:work", "-e:txt", "tree.rar", "-o:out");
            global::Xunit.Assert.Contains("tempFolder: " + run.Path("work/unpacker-"), output);
            global::Xunit.Assert.Empty(global::System.IO.Directory.GetFileSystemEntries(run.Path("work")));
            global::Xunit.Assert.Equal("The guide.\n", run.Read("out/docs/guide.txt"));

            // A missing temp folder gives only this one error line and no unpacking output.
            global::Xunit.Assert.Equal("Error - Temp folder missing doesn't exist!\n", run.Start("-t:missing", "tree.rar"));
        }
    }

    /// <summary>
    /// Each wrong password prints Password failed! and the archive is processed again from its
    /// Processing line with the next password, so two passwords give two Processing lines.
    /// </summary>
    [global::Xunit.Fact]
    public void PasswordsAreTriedInTurnThenAskedFor()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("secret.rar");
            var processing = "Processing: " + run.Path("secret.rar") + "\n";
            var output = run.Start("-p:wrong", "-p:secret", "secret.rar", "-o:out");
            global::Xunit.Assert.Equal(processing + "Trying password wrong ...\nPassword failed!\n" + processing + "Trying password secret ...\nOtovo!\n", output);
            global::Xunit.Assert.Equal("The secret.\n", run.Read("out/secret.txt"));
            global::Xunit.Assert.Equal("More.\n", run.Read("out/notes/more.txt"));

            // Without any -p the archive is first tried with no password, which fails, and only
            // then is the password read from stdin.
            output = run.StartWithInput("secret\n", "secret.rar", "-o:asked");
            global::Xunit.Assert.Contains("Password failed!\nEnter password: " + processing + "Trying password secret ...\nOtovo!\n", output);
            global::Xunit.Assert.Equal("The secret.\n", run.Read("asked/secret.txt"));

            // An empty reply ends the run with an error, and the output folder is never created.
            output = run.StartWithInput("\n", "secret.rar", "-o:none");
            global::Xunit.Assert.Contains("Enter password: Error - ", output);
            global::Xunit.Assert.False(global::System.IO.Directory.Exists(run.Path("none")));
        }
    }

    /// <summary>
    /// -v adds the reason under Password failed!; here it is the message Unrar.Extract throws when
    /// the CRC of an encrypted entry does not match.
    /// </summary>
    [global::Xunit.Fact]
    public void VerbosePrintsWhyThePasswordFailed()
    {
        using (var run = new UnpackerRun())
        {
            run.Fixture("secret.rar");
            var output = run.Start("-v", "-p:wrong", "-p:secret", "secret.rar", "-o:out");
            global::Xunit.Assert.Contains("Password failed!\nCRC error in the encrypted file secret.txt (wrong password?)\n", output);
        }
    }
}
