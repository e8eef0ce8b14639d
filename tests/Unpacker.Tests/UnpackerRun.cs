// Test helper: runs the built Unpacker as a user does, one process in a fresh working folder with its own HOME and TMPDIR.
internal sealed class UnpackerRun : global::System.IDisposable
{
    /// <summary>
    /// Root is unique for each run through a new Guid, and Work, Home and Temp all sit inside it,
    /// so Dispose removes everything a run made.
    /// </summary>
    public readonly string Root;

    public readonly string Work;

    public readonly string Home;

    public readonly string Temp;

    public UnpackerRun()
    {
        this.Root = global::System.IO.Path.Combine(global::System.IO.Path.GetTempPath(), "unpacker-tests-" + global::System.Guid.NewGuid());
        // Work is the child's working folder and holds fixtures and output; Home and Temp become
        // HOME and TMPDIR, so the child reads config files and makes temp folders only where the
        // test looks.
        this.Work = global::System.IO.Directory.CreateDirectory(global::System.IO.Path.Combine(this.Root, "work")).FullName;
        this.Home = global::System.IO.Directory.CreateDirectory(global::System.IO.Path.Combine(this.Root, "home")).FullName;
        this.Temp = global::System.IO.Directory.CreateDirectory(global::System.IO.Path.Combine(this.Root, "tmp")).FullName;
    }

    // Copies fixtures from data/ into the working folder.
    public void Fixture(params string[] names)
    {
        foreach (var name in names)
        {
            // Fixtures come from data beside the test assembly; File.Copy throws if the name
            // already exists, so each fixture can be copied only once per run.
            global::System.IO.File.Copy(global::System.IO.Path.Combine(global::System.AppContext.BaseDirectory, "data", name), this.Path(name));
        }
    }

    public string Path(string relative)
    {
        return global::System.IO.Path.Combine(this.Work, relative);
    }

    public string Read(string relative)
    {
        return global::System.IO.File.ReadAllText(this.Path(relative));
    }

    // The files under a folder, at any depth, as sorted relative paths joined by spaces.
    public string Files(string relative)
    {
        var root = this.Path(relative);
        var files = global::System.IO.Directory.GetFiles(root, "*", global::System.IO.SearchOption.AllDirectories);
        for (var i = 0; i < files.Length; i++)
        {
            // GetRelativePath gives the platform's separator, so expected strings written with /
            // hold on systems where that is the separator.
            files[i] = global::System.IO.Path.GetRelativePath(root, files[i]);
        }
        // Ordinal order puts upper case first: docs/Samples/sample.txt sorts before
        // docs/cover.jpg, as S is 0x53 and c is 0x63.
        global::System.Array.Sort(files, global::System.StringComparer.Ordinal);
        return global::System.String.Join(" ", files);
    }

    public uint Crc(string relative)
    {
        // The whole file is read into memory and its CRC-32 returned, for comparing binary files.
        return global::System.IO.Hashing.Crc32.HashToUInt32(global::System.IO.File.ReadAllBytes(this.Path(relative)));
    }

    // Runs Unpacker with the arguments, stdin given, and returns what it printed.
    public string StartWithInput(string stdin, params string[] args)
    {
        // Starts dotnet with the built Unpacker.dll beside the tests; only stdin and stdout are
        // redirected, so nothing the child writes to stderr is returned.
        var info = new global::System.Diagnostics.ProcessStartInfo("dotnet")
        {
            WorkingDirectory = this.Work,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        // ArgumentList passes each argument as it is, so -R:touch %s.seen stays one argument
        // despite its space.
        info.ArgumentList.Add(global::System.IO.Path.Combine(global::System.AppContext.BaseDirectory, "Unpacker.dll"));
        foreach (var arg in args)
        {
            info.ArgumentList.Add(arg);
        }
        info.Environment["HOME"] = this.Home;
        info.Environment["TMPDIR"] = this.Temp;
        using (var process = global::System.Diagnostics.Process.Start(info))
        {
            // stdin is written whole and closed before output is read, so a prompt past the given
            // input meets end of input rather than waiting.
            process.StandardInput.Write(stdin);
            process.StandardInput.Close();
            // Reading to the end before WaitForExit keeps a full output pipe from blocking the
            // child while the test waits on it.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    public string Start(params string[] args)
    {
        // Empty stdin is closed at once, so any password prompt gets end of input.
        return this.StartWithInput("", args);
    }

    public void Dispose()
    {
        // Deletes the whole run folder recursively, fixtures, HOME, TMPDIR and output included.
        global::System.IO.Directory.Delete(this.Root, true);
    }
}
