/*
 * Unpacks RAR archives named on the command line into a fresh temporary folder, reshapes the
 * result and moves it to an output folder. main builds one ordered argument list from the default
 * config files, any -c: files and the command line through getArgs. It applies each argument in
 * order through fillGlobals to shared static settings, then calls doWork once per archive. doWork
 * runs a fixed pipeline over the temp folder: extract with password retries, prune, nested unpack,
 * extension filter, flatten, empty-folder removal, per-file command, move to output, then backup
 * or delete of the source volumes. The many small nested classes are function objects for the F#
 * Seq and List helpers, each holding the folder, set or list it needs as a field.
 */
[assembly: System.Runtime.InteropServices.ComVisibleAttribute(false)]
[assembly: System.Reflection.AssemblyProductAttribute("Unpacker")]
[assembly: System.Reflection.AssemblyTitleAttribute("Unpacker")]
#nullable disable warnings

#nullable disable
// Globals
public static class Main
{
    /// <summary>
    /// Runs x on each element of f for its side effects; the sequence comes first and the function
    /// second, the reverse of SeqModule's own argument order.
    /// </summary>
    public static void op_BarGreaterGreater<a>(global::System.Collections.Generic.IEnumerable<a> f, global::Microsoft.FSharp.Core.FastFunc<a, global::Microsoft.FSharp.Core.Unit> x)
    {
        global::Microsoft.FSharp.Collections.SeqModule.iter<a>(x, f);
    }

    /// <summary>
    /// Returns the elements of f for which x is true, taking the sequence first like the helper
    /// above; the result is as lazy as SeqModule.filter.
    /// </summary>
    public static global::System.Collections.Generic.IEnumerable<a> op_BarQmarkGreater<a>(global::System.Collections.Generic.IEnumerable<a> f, global::Microsoft.FSharp.Core.FastFunc<a, bool> x)
    {
        return global::Microsoft.FSharp.Collections.SeqModule.filter<a>(x, f);
    }

    /// <summary>
    /// Maps x over f, sequence first; nothing is computed until the result is enumerated.
    /// </summary>
    public static global::System.Collections.Generic.IEnumerable<b> op_BarMultiplyGreater<a, b>(global::System.Collections.Generic.IEnumerable<a> f, global::Microsoft.FSharp.Core.FastFunc<a, b> x)
    {
        return global::Microsoft.FSharp.Collections.SeqModule.map<a, b>(x, f);
    }

    /// <summary>
    /// Builds a unique folder path under an existing parent without creating the folder; a relative
    /// parent such as "tmp" is resolved against the current directory, giving
    /// "&lt;cwd&gt;/tmp/unpacker-&lt;guid&gt;". A missing parent throws FailureException, so a bad
    /// -t: value stops argument handling and main reports it.
    /// </summary>
    public static string makeTempFolderName(string parent)
    {
        if (global::System.IO.Directory.Exists(parent) == false)
        {
            var msg = global::Microsoft.FSharp.Text.Printf.sprintf<global::Microsoft.FSharp.Core.FastFunc<string, string>>(new global::Microsoft.FSharp.Text.PrintfFormat<global::Microsoft.FSharp.Core.FastFunc<string, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("Temp folder %s doesn\'t exist!"))
                          .Invoke(parent);
            throw new global::Microsoft.FSharp.Core.FailureException(msg);
        }
        // The GUID suffix keeps separate runs from sharing one work folder.
        return global::System.IO.Path.Combine(global::System.IO.Path.GetFullPath(parent), "unpacker-" + global::System.Guid.NewGuid().ToString());
    }

    /// <summary>
    /// Set by -d and cleared by -d-; doWork deletes the source volumes only when this is true and
    /// no backup path is set.
    /// </summary>
    public static bool deleteAfterUnpack
    {
        get
        {
            return global::Main.DeleteAfterUnpackFlag;
        }
        set
        {
            global::Main.DeleteAfterUnpackFlag = value;
        }
    }

    /// <summary>
    /// Set by -b:; when non-empty, doWork moves the source volumes here instead of deleting them,
    /// so it takes precedence over deleteAfterUnpack.
    /// </summary>
    public static string backupPath
    {
        get
        {
            return global::Main.BackupPathValue;
        }
        set
        {
            global::Main.BackupPathValue = value;
        }
    }

    /// <summary>
    /// Full path of the per-run work folder, set by -t: through makeTempFolderName; doWork extracts
    /// into it, reshapes it, empties it into outputFolder and then removes it.
    /// </summary>
    public static string tempFolder
    {
        get
        {
            return global::Main.TempFolderValue;
        }
        set
        {
            global::Main.TempFolderValue = value;
        }
    }

    /// <summary>
    /// Set by -r; makes doWork also extract .rar files found inside the extracted tree, at any
    /// depth, through unpackAll.
    /// </summary>
    public static bool recursive
    {
        get
        {
            return global::Main.RecursiveFlag;
        }
        set
        {
            global::Main.RecursiveFlag = value;
        }
    }

    /// <summary>
    /// Set by -f; makes doWork pull every file from subfolders up into the temp folder root.
    /// </summary>
    public static bool flatten
    {
        get
        {
            return global::Main.FlattenFlag;
        }
        set
        {
            global::Main.FlattenFlag = value;
        }
    }

    /// <summary>
    /// Extensions to keep, written without dots; each -e: appends to it and an empty -e: clears it.
    /// There is no setter, so this code changes it only through the list the getter returns.
    /// </summary>
    public static global::System.Collections.Generic.List<string> extensions
    {
        get
        {
            return global::App.Workspace.WorkspaceState.Extensions;
        }
    }

    /// <summary>
    /// Folder names to delete after extraction, compared ignoring case; -s: fills and clears it the
    /// same way -e: does for extensions.
    /// </summary>
    public static global::System.Collections.Generic.List<string> skipFolders
    {
        get
        {
            return global::App.Workspace.WorkspaceState.SkipFolders;
        }
    }

    /// <summary>
    /// Passwords tried in order by unpack; each -p: appends one, and an empty -p: value throws
    /// instead of clearing.
    /// </summary>
    public static global::System.Collections.Generic.List<string> passwords
    {
        get
        {
            return global::App.Workspace.WorkspaceState.Passwords;
        }
    }

    /// <summary>
    /// Destination set by -o:; doWork moves the temp folder's contents here, creating the folder
    /// when it is missing.
    /// </summary>
    public static string outputFolder
    {
        get
        {
            return global::Main.OutputFolderValue;
        }
        set
        {
            global::Main.OutputFolderValue = value;
        }
    }

    /// <summary>
    /// Command template from -R:; PostUnpackRunner replaces every "%s" in it with a file path
    /// before running it.
    /// </summary>
    public static string runAfterUnpack
    {
        get
        {
            return global::Main.RunAfterUnpackValue;
        }
        set
        {
            global::Main.RunAfterUnpackValue = value;
        }
    }

    /// <summary>
    /// Full paths of the archives to process, added without duplicates by ApplyArgument; main stops
    /// with "Archive name not defined" when it stays empty.
    /// </summary>
    public static global::System.Collections.Generic.List<string> archives
    {
        get
        {
            return global::App.Workspace.WorkspaceState.Archives;
        }
    }

    /// <summary>
    /// Set by -y; main then prints the merged settings through debugPrintOptions before any archive
    /// is processed.
    /// </summary>
    public static bool printOptions
    {
        get
        {
            return global::Main.PrintOptionsFlag;
        }
        set
        {
            global::Main.PrintOptionsFlag = value;
        }
    }

    /// <summary>
    /// Set by -v; unpack then also prints the text of each failed extraction attempt.
    /// </summary>
    public static bool verbose
    {
        get
        {
            return global::Main.VerboseFlag;
        }
        set
        {
            global::Main.VerboseFlag = value;
        }
    }

    // File operations
    public static string getFullFolderPath(string folder)
    {
        // Resolves folder against the current directory; the folder does not need to exist.
        return new global::System.IO.DirectoryInfo(folder).FullName;
    }

    // IO
    public static string getFullFilePath(string folder, string file)
    {
        // Combines, then normalizes, so ("out", "../a.rar") resolves to "<cwd>/a.rar".
        return global::System.IO.Path.GetFullPath(global::System.IO.Path.Combine(folder, file));
    }

    /// <summary>
    /// True when the folder holds a file at any depth. It checks its own files first and recurses
    /// only when there are none, and SeqModule.exists stops at the first subfolder that reports
    /// true.
    /// </summary>
    public static bool hasFiles(string path)
    {
        if (global::System.IO.Directory.GetFiles(path).Length > 0)
        {
            return true;
        }

        var paths = global::System.IO.Directory.GetDirectories(path);

        return global::Microsoft.FSharp.Collections.SeqModule.exists<string>(new global::Main.FolderHasFilesFilter(), paths);
    }

    /// <summary>
    /// Removes every subfolder tree under path that contains no file at any depth; path itself is
    /// never deleted, even when it is empty.
    /// </summary>
    public static void deleteEmptyFolders(string path)
    {
        // The folder array is read once before any deletion, and each folder is tested on its own,
        // so deleting one does not affect the test for the others.
        var paths = global::Microsoft.FSharp.Collections.SeqModule.filter<string>(new global::Main.EmptyFolderFilter(), global::System.IO.Directory.GetDirectories(path));
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.FolderDeleter(), paths);
        // Subfolders are listed again after the deletions, so only the surviving folders are
        // walked. Example: with a/b empty and a/c/x.txt, folder a has a file below it and survives
        // the first step; the recursion into a then deletes b.
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.EmptyFolderCleaner(), global::System.IO.Directory.GetDirectories(path));
    }

    /// <summary>
    /// Returns the absolute form of path, first creating the folder and any missing parents; move
    /// and moveFile call it so that their destination always exists.
    /// </summary>
    public static string safeFolder(string path)
    {
        var currentPath = global::System.IO.Path.GetFullPath(path);

        if (global::System.IO.Directory.Exists(currentPath) == false)
        {
            global::System.IO.Directory.CreateDirectory(currentPath);
        }
        else
        {
        }
        return currentPath;
    }

    /// <summary>
    /// Moves one entry into target under its own name, so ("/t/a.rar", "/bak") gives "/bak/a.rar";
    /// used both for backups and for files leaving the temp folder.
    /// </summary>
    public static void moveFile(string fileName, string target)
    {
        var safeTarget = global::Main.safeFolder(target);
        var fileInfo = new global::System.IO.FileInfo(fileName);
        global::System.IO.Directory.Move(fileName, global::System.IO.Path.Combine(safeTarget, fileInfo.Name));
    }

    // Folders
    public static global::System.Collections.Generic.List<string> collectFiles(string path)
    {
        // Lists every file under path at any depth, depth first, with each folder's own files
        // before those of its subfolders.
        var ret = new global::System.Collections.Generic.List<string>();
        global::Main.CollectFilesInto(ret, path);
        return ret;
    }

    /// <summary>
    /// Empties source into target by moving its direct files and its direct subfolders whole. The
    /// source folder itself stays, which is why doWork deletes it afterwards with a non-recursive
    /// Directory.Delete.
    /// </summary>
    public static void move(string source, string target)
    {
        var safeTarget = global::Main.safeFolder(target);

        var sourcePath = global::System.IO.Path.GetFullPath(source);

        var files = global::System.IO.Directory.GetFiles(sourcePath);
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.FileMover(safeTarget), files);

        var subdirectories = global::System.IO.Directory.GetDirectories(sourcePath);
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.FolderMover(safeTarget), subdirectories);
    }

    /// <summary>
    /// Moves every file from all nested folders into path itself and leaves the subfolders empty;
    /// doWork relies on its later deleteEmptyFolders call to remove them. A file whose name already
    /// exists in path makes File.Move throw, which ends this archive and all remaining ones through
    /// main's handler.
    /// </summary>
    public static void flattenFolder(string path)
    {
        var subFolders = global::System.IO.Directory.GetDirectories(path);
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.SubfolderFlattenIntoPath(path), subFolders);
    }

    /// <summary>
    /// Deletes every folder below targetPath whose own name, not its full path, is in folderNames,
    /// ignoring case; ["Sample"] removes ".../Movie/SAMPLE" with all its content. An empty list
    /// does nothing.
    /// </summary>
    public static void pruneFolders<a>(string targetPath, a folderNames)
        where a : global::System.Collections.Generic.IEnumerable<string>
    {
        // Lowercasing here and on each folder name in FolderPruner is what makes the match ignore
        // case.
        var foldersSet = new global::Microsoft.FSharp.Collections.Set<string>(global::Microsoft.FSharp.Collections.SeqModule.map<string, string>(new global::Main.LowerCaseMapper(), folderNames));
        if (foldersSet.Count > 0)
        {
            global::Main.PruneFoldersRecursively(foldersSet, targetPath);
        }

    }

    /// <summary>
    /// Keeps only files whose extension is listed and deletes all others at any depth; ["mkv",
    /// "NFO"] becomes {".mkv", ".nfo"}, so "a.MKV" stays while "a.txt" and an extensionless
    /// "README" go. The Count check matters, because an empty set would make ExtensionFileDeleter
    /// delete every file.
    /// </summary>
    public static void pruneFiles<a>(string targetPath, a extensions)
        where a : global::System.Collections.Generic.IEnumerable<string>
    {
        var extensionSet = new global::Microsoft.FSharp.Collections.Set<string>(global::Microsoft.FSharp.Collections.SeqModule.map<string, string>(new global::Main.DotExtensionMapper(), extensions));
        if (extensionSet.Count > 0)
        {
            global::Main.PruneFilesRecursively(extensionSet, targetPath);
        }
    }

    // Args parsing
    public static global::Microsoft.FSharp.Collections.FSharpList<string> getArgs(global::Microsoft.FSharp.Collections.FSharpList<string> args)
    {
        // Builds one ordered list: lines from the home and working-folder .unpacker files, then
        // lines from each -c: file, then the command line. Since fillGlobals applies them in
        // order, later sources override single-valued options and add to list options. Example:
        // ["-c:my.cfg", "a.rar"] with my.cfg holding "-r" gives ["-r", "-c:my.cfg", "a.rar"]
        // before the default config lines go in front.
        var moreArgs = global::Main.ExtractConfigArgs(args);
        var fullArgs = moreArgs != null
                        ? global::Microsoft.FSharp.Core.Operators.op_Append<string>(moreArgs.Value, args)
                        : args;
        var opts = new global::Main.ArgumentFilter();
        // The -x check sees the -c: file lines as well, so an -x written inside such a file also
        // suppresses the default config files.
        var moreArgs0 = global::Main.ReadDefaultConfig(fullArgs);
        // "-x" and every argument starting with "-c" are dropped after use, so fillGlobals never
        // sees them and never rejects them as unknown. A "-c:" line inside a config file is
        // dropped too and is never followed.
        return global::Microsoft.FSharp.Collections.ListModule.filter<string>(opts, moreArgs0 != null
                                                                                       ? global::Microsoft.FSharp.Core.Operators.op_Append<string>(moreArgs0.Value, fullArgs)
                                                                                       : fullArgs);
    }

    /// <summary>
    /// Applies one argument to the shared settings. The on/off switches must match exactly, so "-d"
    /// sets and "-d-" clears, while "-dx" falls through to ApplyArgument and is rejected there as
    /// an unknown option.
    /// </summary>
    public static void fillGlobals(string arg)
    {
        if (global::System.String.Equals(arg, "-d")) { global::Main.deleteAfterUnpack = true; return; }
        if (global::System.String.Equals(arg, "-d-")) { global::Main.deleteAfterUnpack = false; return; }
        if (global::System.String.Equals(arg, "-r")) { global::Main.recursive = true; return; }
        if (global::System.String.Equals(arg, "-r-")) { global::Main.recursive = false; return; }
        if (global::System.String.Equals(arg, "-f")) { global::Main.flatten = true; return; }
        if (global::System.String.Equals(arg, "-f-")) { global::Main.flatten = false; return; }
        if (global::System.String.Equals(arg, "-y")) { global::Main.printOptions = true; return; }
        if (global::System.String.Equals(arg, "-y-")) { global::Main.printOptions = false; return; }
        if (global::System.String.Equals(arg, "-v")) { global::Main.verbose = true; return; }
        if (global::System.String.Equals(arg, "-v-")) { global::Main.verbose = false; return; }
        if (arg.StartsWith("-o:")) { global::Main.outputFolder = global::Main.GetOptionValue(arg); return; }
        // Everything not matched above, archive paths included, is handled by ApplyArgument.
        global::Main.ApplyArgument(arg, default(global::Microsoft.FSharp.Core.Unit));
    }

    /// <summary>
    /// Prints help text only; main calls it when no arguments are given at all, before any config
    /// file is read, so config files alone never start a run.
    /// </summary>
    public static void printUsage()
    {
        global::System.Console.WriteLine("Unpacker v1.0");
        global::System.Console.WriteLine("Usage: Unpacker [options] [archive file]");
        global::System.Console.WriteLine("Options:");
        global::System.Console.WriteLine("  -o:path - output folder");
        global::System.Console.WriteLine("  -d - delete after unpack");
        global::System.Console.WriteLine("  -b:path - backup after unpack to [path]");
        global::System.Console.WriteLine("  -t:path - use [path] as a temp folder");
        global::System.Console.WriteLine("  -r - recursive");
        global::System.Console.WriteLine("  -f - flatten folders");
        global::System.Console.WriteLine("  -s:folder1,folder2,folder3 - skip folders on unpack");
        global::System.Console.WriteLine("  -e:ext1,ext2,ext3 - unpack only extensions ext1, ext2, ext3");
        global::System.Console.WriteLine("  -p:password");
        global::System.Console.WriteLine("  -c:configFile - use switches from the file");
        global::System.Console.WriteLine("  -x - skip default config file (.unpacker)");
        global::System.Console.WriteLine("  -R:command - run command after unpack for each file");
        global::System.Console.WriteLine("  -y - print all options");
        global::System.Console.WriteLine("  -v - verbose");
    }

    /// <summary>
    /// Runs after all arguments are applied, so it shows the merged result of the config files and
    /// the command line. The backup path and the three lists are printed only when they are set.
    /// </summary>
    public static void debugPrintOptions()
    {
        var str = "deleteAfterUnpack: " + global::Main.deleteAfterUnpack.ToString();
        global::System.Console.WriteLine(str);
        if (global::System.String.IsNullOrEmpty(global::Main.backupPath) == false)
        {
            str = "backupPath: " + global::Main.backupPath;
            global::System.Console.WriteLine(str);
        }
        else
        {
        }
        str = "tempFolder: " + global::Main.tempFolder;
        global::System.Console.WriteLine(str);
        str = "recursive: " + global::Main.recursive.ToString();
        global::System.Console.WriteLine(str);
        str = "flatten: " + global::Main.flatten.ToString();
        global::System.Console.WriteLine(str);
        str = "outputFolder :" + global::Main.outputFolder;
        global::System.Console.WriteLine(str);
        if (global::Main.extensions.Count > 0)
        {
            // Folding with a leading space per item over an empty start gives " mkv avi", which is
            // printed as "[ mkv avi ]".
            global::System.Console.WriteLine("Extensions: [{0} ]", global::Microsoft.FSharp.Collections.SeqModule.fold<string, string>(new global::Main.ExtensionJoiner(), "", global::Main.extensions));
        }
        else
        {
        }
        if (global::Main.skipFolders.Count > 0)
        {
            global::System.Console.WriteLine("Skip folders: [{0} ]", global::Microsoft.FSharp.Collections.SeqModule.fold<string, string>(new global::Main.SkipFolderJoiner(), "", global::Main.skipFolders));
        }
        else
        {
        }
        if (global::Main.passwords.Count > 0)
        {
            global::System.Console.WriteLine("Passwords:");
            // Each password is printed on its own line.
            global::Microsoft.FSharp.Collections.SeqModule.iter<string>(global::Main.CreateConsolePrinter<string>(), global::Main.passwords);
        }
        else
        {
        }
    }

    /// <summary>
    /// Runs one command line and waits for it to end, so commands for successive files never
    /// overlap. The text is split at the first space only: "player /t/a b.mkv" runs "player" with
    /// "\"/t/a b.mkv\"", quoted because it contains a space. "player /t/a.mkv" passes "/t/a.mkv"
    /// unquoted, and a command with no space at all gets no arguments.
    /// </summary>
    public static void runProcess(string pars)
    {
        var parts = pars.Split(new char[] { ' ' }, 2);
        var execName = parts[0];
        var execParams = parts.Length > 1
                          ? (parts[1].Contains(" ")
                              ? global::Microsoft.FSharp.Text.Printf.sprintf<global::Microsoft.FSharp.Core.FastFunc<string, string>>(new global::Microsoft.FSharp.Text.PrintfFormat<global::Microsoft.FSharp.Core.FastFunc<string, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("\"%s\""))
                                  .Invoke(parts[1])
                              : parts[1])
                          : null;
        var proc = new global::System.Diagnostics.Process();

        proc.StartInfo.FileName = execName;
        proc.StartInfo.Arguments = execParams;
        // The command starts in the current directory, not in the temp or output folder.
        proc.StartInfo.WorkingDirectory = global::System.IO.Directory.GetCurrentDirectory();
        proc.StartInfo.UseShellExecute = false;
        proc.Start();
        proc.WaitForExit();
    }

    // Unpacking
    public static global::Microsoft.FSharp.Collections.FSharpList<string> unpack(string archive, string target, global::Microsoft.FSharp.Collections.FSharpList<string> passwords)
    {
        // Extracts archive into target, retrying after any exception with the next password and,
        // once none are left, with one typed at the console. The first attempt uses the head of
        // passwords, or "" for an empty list. Example with [a; b]: a fails, then b, then "" with
        // the list now empty; after that failure the user is asked. On success it returns the
        // volume paths ExtractArchive reports.
        try
        {
            return global::Main.ExtractArchive(archive, target, passwords is global::Microsoft.FSharp.Collections.FSharpList<string>._Cons ? ((global::Microsoft.FSharp.Collections.FSharpList<string>._Cons)passwords).__Head : "");
        } catch (global::System.Exception exn)
        {
            var msg = new global::Microsoft.FSharp.Text.PrintfFormat<global::Microsoft.FSharp.Core.Unit, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>("Password failed!");
            global::Microsoft.FSharp.Text.Printf.fprintfn<global::Microsoft.FSharp.Core.Unit>(global::System.Console.Out, msg);
            // The exception text appears only with -v; without it each failed attempt prints just
            // "Password failed!".
            if (global::Main.verbose)
            {
                var msg0 = new global::Microsoft.FSharp.Text.PrintfFormat<global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, string>("%s");
                global::Microsoft.FSharp.Text.Printf.fprintfn<global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>>(global::System.Console.Out, msg0)
                 .Invoke(exn.Message);
            }
            else
            {
            }
            // A typed password is tried as a one-item list, so a wrong one leads to another ""
            // attempt and another prompt; the loop ends only on success or on an empty answer,
            // which rethrows the last exception to the caller.
            if (passwords is global::Microsoft.FSharp.Collections.FSharpList<string>._Empty)
            {
                var msg1 = new global::Microsoft.FSharp.Text.PrintfFormat<global::Microsoft.FSharp.Core.Unit, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>("Enter password: ");
                global::Microsoft.FSharp.Text.Printf.fprintf<global::Microsoft.FSharp.Core.Unit>(global::System.Console.Out, msg1);
                var password = global::System.Console.ReadLine();
                if (global::System.String.IsNullOrEmpty(password))
                {
                    throw exn;
                }
                else
                {
                    return global::Main.unpack(archive, target, new global::Microsoft.FSharp.Collections.FSharpList<string>._Cons(password, global::Microsoft.FSharp.Collections.FSharpList<string>.uniq_Empty));
                }
            }
            else
            {
                return global::Main.unpack(archive, target, ((global::Microsoft.FSharp.Collections.FSharpList<string>._Cons)passwords).__Tail);
            }
        }
    }

    /// <summary>
    /// Extracts all .rar files under path at any depth, including ones that appear from earlier
    /// extractions.
    /// </summary>
    public static void unpackAll(string path)
    {
        global::Main.UnpackSubfolders(path);
    }

    /// <summary>
    /// Runs one archive through the whole pipeline inside the temp folder; each step works on what
    /// the previous one left, so their order matters.
    /// </summary>
    public static void doWork(string archiveFile)
    {
        // unpacked holds every volume path the extraction used, and it is needed at the end for
        // backup or delete.
        var unpacked = global::Main.unpack(archiveFile, global::Main.tempFolder, global::Microsoft.FSharp.Collections.SeqModule.to_list<string>(global::Main.passwords));
        // The first pruning runs before the nested unpack, so archives inside skipped folders are
        // never extracted.
        if (global::Main.skipFolders.Count > 0)
        {
            global::Main.pruneFolders<global::System.Collections.Generic.List<string>>(global::Main.tempFolder, global::Main.skipFolders);
        }
        else
        {
        }
        if (global::Main.recursive)
        {
            global::Main.unpackAll(global::Main.tempFolder);
        }
        else
        {
        }
        // Pruned a second time because nested archives may create new folders with skipped names.
        if (global::Main.skipFolders.Count > 0)
        {
            global::Main.pruneFolders<global::System.Collections.Generic.List<string>>(global::Main.tempFolder, global::Main.skipFolders);
        }
        else
        {
        }
        // The extension filter runs after nested unpacking, so nested .rar files are extracted
        // before they could be deleted as unlisted types.
        if (global::Main.extensions.Count > 0)
        {
            global::Main.pruneFiles<global::System.Collections.Generic.List<string>>(global::Main.tempFolder, global::Main.extensions);
        }
        else
        {
        }
        // Flattening leaves empty subfolders behind, and deleteEmptyFolders below removes them.
        if (global::Main.flatten)
        {
            global::Main.flattenFolder(global::Main.tempFolder);
        }
        else
        {
        }
        global::Main.deleteEmptyFolders(global::Main.tempFolder);
        // Files are listed while still in the temp folder, so %s in the -R: command receives temp
        // folder paths, not output paths.
        var files = global::Main.collectFiles(global::Main.tempFolder);
        if (global::System.String.IsNullOrEmpty(global::Main.runAfterUnpack) == false)
        {
            global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.PostUnpackRunner(), files);
        }
        else
        {
        }
        // move leaves tempFolder empty, and the non-recursive Delete that follows requires an
        // empty folder.
        global::Main.move(global::Main.tempFolder, global::Main.outputFolder);
        global::System.IO.Directory.Delete(global::Main.tempFolder);
        // When both -b: and -d are given, the backup branch runs and nothing is deleted.
        if (global::System.String.IsNullOrEmpty(global::Main.backupPath) == false)
        {
            global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.BackupMover(), unpacked);
        }
        else if (global::Main.deleteAfterUnpack)
        {
            global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.ArchiveFileDeleter(), unpacked);
        }
        else
        {
        }
    }

    /// <summary>
    /// Applies all arguments in order, then processes each archive in turn. Any exception, from
    /// argument handling through a failed archive, ends the run with "Error - message", and the
    /// method returns 0 in every case.
    /// </summary>
    [global::Microsoft.FSharp.Core.EntryPointAttribute()]
    public static int main(string[] args)
    {
        global::App.Workspace.WorkspaceState.Init = 0;
        try
        {
            if (args.Length > 0)
            {
                var argList = global::Main.getArgs(global::Microsoft.FSharp.Collections.ListModule.of_array<string>(args));
                global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.GlobalArgumentHandler(), argList);
                // An archive path that does not exist has already thrown inside ApplyArgument, so
                // reaching here with an empty list means no archive argument was given.
                if (global::Main.archives.Count == 0)
                {
                    throw new global::Microsoft.FSharp.Core.FailureException("Archive name not defined");
                }
                else
                {
                    if (global::Main.printOptions)
                    {
                        global::Main.debugPrintOptions();
                    }
                    else
                    {
                    }
                    // Archives are processed in the order they were first named, with all settings
                    // already final.
                    global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.ArchiveUnpacker(), global::Main.archives);
                    var str = new global::Microsoft.FSharp.Text.PrintfFormat<global::Microsoft.FSharp.Core.Unit, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>("Otovo!");
                    global::Microsoft.FSharp.Text.Printf.fprintfn<global::Microsoft.FSharp.Core.Unit>(global::System.Console.Out, str);
                }
            }
            else
            {
                global::Main.printUsage();
            }
        } catch  (global::System.Exception ex)
        {
            // Exceptions with an empty message print nothing.
            if (ex.Message.Length > 0)
            {
                var msg = new global::Microsoft.FSharp.Text.PrintfFormat<global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, string>("Error - %s");
                global::Microsoft.FSharp.Text.Printf.fprintfn<global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>>(global::System.Console.Out, msg)
                 .Invoke(ex.Message);
            }
            else
            {
            }
        }
        return 0;
    }

    /// <summary>
    /// Skips paths that no longer exist, for example a.part2.rar named alongside a.part1.rar after
    /// the doWork for part1 already deleted or backed up both volumes.
    /// </summary>
    [global::System.Serializable()]
    internal class ArchiveUnpacker : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        internal ArchiveUnpacker()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string x)
        {
            if (global::System.IO.File.Exists(x))
            {
                global::Main.doWork(x);
            }
            else
            {
            }
            return null;
        }
    }

    /// <summary>
    /// Lets SeqModule.iter feed each argument to fillGlobals.
    /// </summary>
    [global::System.Serializable()]
    internal class GlobalArgumentHandler : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        internal GlobalArgumentHandler()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string arg)
        {
            global::Main.fillGlobals(arg);
            return null;
        }
    }

    /// <summary>
    /// Deletes one source volume when -d is set and no backup path is given.
    /// </summary>
    [global::System.Serializable()]
    internal class ArchiveFileDeleter : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        internal ArchiveFileDeleter()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string fileName)
        {
            global::System.IO.File.Delete(fileName);
            return null;
        }
    }

    /// <summary>
    /// Moves one source volume into backupPath, which is created when missing.
    /// </summary>
    [global::System.Serializable()]
    internal class BackupMover : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        internal BackupMover()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string x)
        {
            global::Main.moveFile(x, global::Main.backupPath);
            return null;
        }
    }

    /// <summary>
    /// Replaces every %s in the -R: template with the file path, so "check %s" with /t/a.mkv runs
    /// "check /t/a.mkv".
    /// </summary>
    [global::System.Serializable()]
    internal class PostUnpackRunner : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        internal PostUnpackRunner()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string x)
        {
            global::Main.runProcess(global::Main.runAfterUnpack.Replace("%s", x));
            return null;
        }
    }

    /// <summary>
    /// Turns a subfolder path into its absolute form before UnpackSubfolders recurses into it.
    /// </summary>
    [global::System.Serializable()]
    internal class FolderFullPathMapper : global::Microsoft.FSharp.Core.FastFunc<string, string>
    {
        internal FolderFullPathMapper()
        {
        }

        public override string Invoke(string folder)
        {
            return new global::System.IO.DirectoryInfo(folder).FullName;
        }
    }

    /// <summary>
    /// The recursive step of UnpackSubfolders, applied to each subfolder.
    /// </summary>
    [global::System.Serializable()]
    internal class UnpackFolderAction : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        internal UnpackFolderAction()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string folder)
        {
            global::Main.UnpackSubfolders(folder);
            return null;
        }
    }

    /// <summary>
    /// Deletes each volume that UnpackArchivesIn got back from unpack, which removes it from the
    /// next *.rar listing of that folder.
    /// </summary>
    [global::System.Serializable()]
    internal class RarFileDeleter : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        internal RarFileDeleter()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string fileName)
        {
            global::System.IO.File.Delete(fileName);
            return null;
        }
    }

    /// <summary>
    /// Exposes the Unrar object's PasswordRequired event as an F# IEvent; Add wraps an F# function
    /// in a PasswordRequiredDispatcher so it fits the (sender, args) delegate signature.
    /// </summary>
    internal sealed class PasswordRequiredEventSource : global::Microsoft.FSharp.Control.IEvent<global::RarWrapper.PasswordRequiredHandler, global::RarWrapper.PasswordRequiredEventArgs>
    {
        public global::RarWrapper.Unrar Archive;

        public PasswordRequiredEventSource(global::RarWrapper.Unrar ar)
        {
            this.Archive = ar;
        }

        public void AddHandler(global::RarWrapper.PasswordRequiredHandler a) { this.Archive.PasswordRequired += a; }

        public void RemoveHandler(global::RarWrapper.PasswordRequiredHandler a) { this.Archive.PasswordRequired -= a; }

        public void Add(global::Microsoft.FSharp.Core.FastFunc<global::RarWrapper.PasswordRequiredEventArgs, global::Microsoft.FSharp.Core.Unit> a) { this.Archive.PasswordRequired += new global::RarWrapper.PasswordRequiredHandler(
                                                                                                                                            new global::Main.PasswordRequiredDispatcher(a).Invoke); 
        }
    }

    /// <summary>
    /// Drops the sender and passes only the event args to the wrapped F# function.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class PasswordRequiredDispatcher
    {
        public global::Microsoft.FSharp.Core.FastFunc<global::RarWrapper.PasswordRequiredEventArgs, global::Microsoft.FSharp.Core.Unit> eventDelegate;

        public PasswordRequiredDispatcher(global::Microsoft.FSharp.Core.FastFunc<global::RarWrapper.PasswordRequiredEventArgs, global::Microsoft.FSharp.Core.Unit> eventDelegate)
        {
            this.eventDelegate = eventDelegate;
        }

        internal void Invoke(object sender, global::RarWrapper.PasswordRequiredEventArgs e)
        {
            this.eventDelegate.Invoke(e);
        }
    }

    /// <summary>
    /// Answers every password request with the one password fixed at construction, prints it, and
    /// sets ContinueOperation so the archive goes on; each retry in unpack builds a new
    /// ExtractArchive with a new PasswordSetter.
    /// </summary>
    [global::System.Serializable()]
    internal class PasswordSetter : global::Microsoft.FSharp.Core.FastFunc<global::RarWrapper.PasswordRequiredEventArgs, global::Microsoft.FSharp.Core.Unit>
    {
        public string password;

        internal PasswordSetter(string password)
        {
            this.password = password;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(global::RarWrapper.PasswordRequiredEventArgs x)
        {
            var msg = new global::Microsoft.FSharp.Text.PrintfFormat<global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, string>("Trying password %s ...");
            global::Microsoft.FSharp.Text.Printf.fprintfn<global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>>(global::System.Console.Out, msg)
             .Invoke(this.password);
            x.Password = this.password;
            x.ContinueOperation = true;
            return null;
        }
    }

    /// <summary>
    /// Exposes the Unrar object's NewVolume event as an F# IEvent, wrapping F# functions in a
    /// NewVolumeDispatcher in the same way as the password event.
    /// </summary>
    internal sealed class NewVolumeEventSource : global::Microsoft.FSharp.Control.IEvent<global::RarWrapper.NewVolumeHandler, global::RarWrapper.NewVolumeEventArgs>
    {
        public global::RarWrapper.Unrar Archive;

        public NewVolumeEventSource(global::RarWrapper.Unrar ar)
        {
            this.Archive = ar;
        }

        public void AddHandler(global::RarWrapper.NewVolumeHandler a) { this.Archive.NewVolume += a; }

        public void RemoveHandler(global::RarWrapper.NewVolumeHandler a) { this.Archive.NewVolume -= a; }

        public void Add(global::Microsoft.FSharp.Core.FastFunc<global::RarWrapper.NewVolumeEventArgs, global::Microsoft.FSharp.Core.Unit> a) { this.Archive.NewVolume += new global::RarWrapper.NewVolumeHandler(
                                                                                                                                                     new global::Main.NewVolumeDispatcher(a).Invoke); 
        }
    }

    /// <summary>
    /// Drops the sender and passes only the volume event args to the wrapped F# function.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class NewVolumeDispatcher
    {
        public global::Microsoft.FSharp.Core.FastFunc<global::RarWrapper.NewVolumeEventArgs, global::Microsoft.FSharp.Core.Unit> eventDelegate;

        public NewVolumeDispatcher(global::Microsoft.FSharp.Core.FastFunc<global::RarWrapper.NewVolumeEventArgs, global::Microsoft.FSharp.Core.Unit> eventDelegate)
        {
            this.eventDelegate = eventDelegate;
        }

        internal void Invoke(object sender, global::RarWrapper.NewVolumeEventArgs e)
        {
            this.eventDelegate.Invoke(e);
        }
    }

    /// <summary>
    /// Records each further volume the archive opens as a full path beside the first archive and
    /// logs it. Each new path goes in front, so after volumes 2 and 3 the list is [part3; part2;
    /// part1].
    /// </summary>
    [global::System.Serializable()]
    internal class VolumeArchiveCollector : global::Microsoft.FSharp.Core.FastFunc<global::RarWrapper.NewVolumeEventArgs, global::Microsoft.FSharp.Core.Unit>
    {
        public string archiveFolder;

        /// <summary>
        /// The same Ref cell that ExtractArchive holds and returns after its loop, so additions
        /// made here show up in its result.
        /// </summary>
        public global::Microsoft.FSharp.Core.Ref<global::Microsoft.FSharp.Collections.FSharpList<string>> archives;

        internal VolumeArchiveCollector(string archiveFolder, global::Microsoft.FSharp.Core.Ref<global::Microsoft.FSharp.Collections.FSharpList<string>> archives)
        {
            this.archiveFolder = archiveFolder;
            this.archives = archives;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(global::RarWrapper.NewVolumeEventArgs x)
        {
            this.archives.contents = global::Microsoft.FSharp.Core.Operators.op_Append<string>(new global::Microsoft.FSharp.Collections.FSharpList<string>._Cons(global::System.IO.Path.GetFullPath(global::System.IO.Path.Combine(this.archiveFolder, x.VolumeName)), global::Microsoft.FSharp.Collections.FSharpList<string>.uniq_Empty), this.archives.contents);
            var msg = new global::Microsoft.FSharp.Text.PrintfFormat<global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, string>("Processing: %s");
            return global::Microsoft.FSharp.Text.Printf.fprintfn<global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>>(global::System.Console.Out, msg).Invoke(global::System.IO.Path.GetFullPath(global::System.IO.Path.Combine(this.archiveFolder, x.VolumeName)));
        }
    }

    /// <summary>
    /// One fold step that appends a space and the next folder name to the text built so far.
    /// </summary>
    [global::System.Serializable()]
    internal class SkipFolderJoiner : global::Microsoft.FSharp.Core.OptimizedClosures.FastFunc2<string, string, string>
    {
        internal SkipFolderJoiner()
            : base()
        {
        }

        public override string Invoke(string acc, string x)
        {
            return acc + " " + x;
        }
    }

    /// <summary>
    /// One fold step that appends a space and the next extension to the text built so far.
    /// </summary>
    [global::System.Serializable()]
    internal class ExtensionJoiner : global::Microsoft.FSharp.Core.OptimizedClosures.FastFunc2<string, string, string>
    {
        internal ExtensionJoiner()
            : base()
        {
        }

        public override string Invoke(string acc, string x)
        {
            return acc + " " + x;
        }
    }

    /// <summary>
    /// Prints one item through ToString on its own line.
    /// </summary>
    [global::System.Serializable()]
    internal class ConsolePrinter<a> : global::Microsoft.FSharp.Core.FastFunc<a, global::Microsoft.FSharp.Core.Unit>
    {
        internal ConsolePrinter()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(a x)
        {
            global::System.Console.WriteLine(x.ToString());
            return null;
        }
    }

    /// <summary>
    /// Keeps every argument except "-x" and anything starting with "-c", since getArgs has already
    /// acted on those.
    /// </summary>
    [global::System.Serializable()]
    internal class ArgumentFilter : global::Microsoft.FSharp.Core.FastFunc<string, bool>
    {
        internal ArgumentFilter()
        {
        }

        public override bool Invoke(string x)
        {
            return global::System.String.Equals(x, "-x") == false && x.StartsWith("-c") == false;
        }
    }

    /// <summary>
    /// Lazily yields the lines of each named config file in order; nothing is read until
    /// enumeration, and a missing file throws at that point, which ExtractConfigArgs forces at once
    /// through to_list.
    /// </summary>
    internal sealed class ConfigFileLoader : global::System.Collections.Generic.IEnumerable<string>
    {
        public global::System.Collections.Generic.IEnumerable<string> names;

        public ConfigFileLoader(global::System.Collections.Generic.IEnumerable<string> names)
        {
            this.names = names;
        }

        public global::System.Collections.Generic.IEnumerator<string> GetEnumerator()
        {
            foreach (var ConfigName in this.names)
            {
                var matchValue = global::Main.ReadConfigFile(ConfigName);
                if (matchValue == null)
                {
                    throw new global::Microsoft.FSharp.Core.FailureException("Can\'t find config file: " + ConfigName);
                }
                var ConfigLines = matchValue.Value;
                foreach (var ConfigLine in ConfigLines)
                {
                    yield return ConfigLine;
                }
            }
        }

        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// "-c:my.cfg" gives Some "my.cfg" and other arguments give None so choose drops them; a bare
    /// "-c:" gives Some "", which ReadConfigFile treats as a missing file.
    /// </summary>
    [global::System.Serializable()]
    internal class ConfigArgumentSelector : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Option<string>>
    {
        internal ConfigArgumentSelector()
        {
        }

        public override global::Microsoft.FSharp.Core.Option<string> Invoke(string x)
        {
            return x.StartsWith("-c:") ? new global::Microsoft.FSharp.Core.Option<string>(x.Substring(3)) : null;
        }
    }

    /// <summary>
    /// Trims surrounding white space from one config line.
    /// </summary>
    [global::System.Serializable()]
    internal class LineTrimmer : global::Microsoft.FSharp.Core.FastFunc<string, string>
    {
        internal LineTrimmer()
        {
        }

        public override string Invoke(string x)
        {
            return x.Trim();
        }
    }

    /// <summary>
    /// Drops the blank lines left by trimming and the empty pieces between "\r" and "\n".
    /// </summary>
    [global::System.Serializable()]
    internal class NonEmptyLineFilter : global::Microsoft.FSharp.Core.FastFunc<string, bool>
    {
        internal NonEmptyLineFilter()
        {
        }

        public override bool Invoke(string x)
        {
            return x.Length > 0;
        }
    }

    /// <summary>
    /// Combines a subfolder with the parent and normalizes it; because the subfolder path from
    /// GetDirectories is already rooted, Combine returns it unchanged.
    /// </summary>
    [global::System.Serializable()]
    internal class RelativePathMapper : global::Microsoft.FSharp.Core.FastFunc<string, string>
    {
        public string path;

        internal RelativePathMapper(string path)
        {
            this.path = path;
        }

        public override string Invoke(string x)
        {
            return global::System.IO.Path.GetFullPath(global::System.IO.Path.Combine(this.path, x));
        }
    }

    /// <summary>
    /// Deletes a file unless its lowercased extension, dot included, is in the set. GetExtension
    /// returns "" for a file without an extension, which is never in the set because each entry
    /// starts with a dot.
    /// </summary>
    [global::System.Serializable()]
    internal class ExtensionFileDeleter : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        public global::Microsoft.FSharp.Collections.Set<string> extensionSet;

        internal ExtensionFileDeleter(global::Microsoft.FSharp.Collections.Set<string> extensionSet)
        {
            this.extensionSet = extensionSet;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string x)
        {
            if (this.extensionSet.Contains(global::System.IO.Path.GetExtension(x).ToLower()) == false)
            {
                global::System.IO.File.Delete(x);
            }
            else
            {
            }
            return null;
        }
    }

    /// <summary>
    /// Continues the extension pruning in one subfolder.
    /// </summary>
    [global::System.Serializable()]
    internal class ExtensionPruner : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        public global::Microsoft.FSharp.Collections.Set<string> extensionSet;

        internal ExtensionPruner(global::Microsoft.FSharp.Collections.Set<string> extensionSet)
        {
            this.extensionSet = extensionSet;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string path)
        {
            global::Main.PruneFilesRecursively(this.extensionSet, path);
            return null;
        }
    }

    /// <summary>
    /// "MKV" becomes ".mkv"; a value written with its own dot, such as ".mkv", becomes "..mkv" and
    /// matches no file.
    /// </summary>
    [global::System.Serializable()]
    internal class DotExtensionMapper : global::Microsoft.FSharp.Core.FastFunc<string, string>
    {
        internal DotExtensionMapper()
        {
        }

        public override string Invoke(string x)
        {
            return "." + x.ToLower();
        }
    }

    /// <summary>
    /// Turns a subfolder path into its absolute form before FolderPruner tests its name.
    /// </summary>
    [global::System.Serializable()]
    internal class FolderSetFullPathMapper : global::Microsoft.FSharp.Core.FastFunc<string, string>
    {
        internal FolderSetFullPathMapper()
        {
        }

        public override string Invoke(string folder)
        {
            return new global::System.IO.DirectoryInfo(folder).FullName;
        }
    }

    /// <summary>
    /// Deletes a folder whose lowercased name is in the set, with all its content, and does not
    /// look inside it; any other folder is searched further.
    /// </summary>
    [global::System.Serializable()]
    internal class FolderPruner : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        public global::Microsoft.FSharp.Collections.Set<string> foldersSet;

        internal FolderPruner(global::Microsoft.FSharp.Collections.Set<string> foldersSet)
        {
            this.foldersSet = foldersSet;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string x)
        {
            if (this.foldersSet.Contains(new global::System.IO.DirectoryInfo(x).Name.ToLower()))
            {
                global::System.IO.Directory.Delete(x, true);
            }
            else
            {
                global::Main.PruneFoldersRecursively(this.foldersSet, x);
            }
            return null;
        }
    }

    /// <summary>
    /// Lowercases one skip-folder name for the set.
    /// </summary>
    [global::System.Serializable()]
    internal class LowerCaseMapper : global::Microsoft.FSharp.Core.FastFunc<string, string>
    {
        internal LowerCaseMapper()
        {
        }

        public override string Invoke(string x)
        {
            return x.ToLower();
        }
    }

    /// <summary>
    /// Flattens one direct subfolder into the top folder being flattened.
    /// </summary>
    [global::System.Serializable()]
    internal class SubfolderFlattenIntoPath : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        public string path;

        internal SubfolderFlattenIntoPath(string path)
        {
            this.path = path;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string x)
        {
            global::Main.FlattenFolderInto(x, this.path);
            return null;
        }
    }

    /// <summary>
    /// Turns a nested folder path into its absolute form before it is flattened.
    /// </summary>
    [global::System.Serializable()]
    internal class SubfolderFullPathMapper : global::Microsoft.FSharp.Core.FastFunc<string, string>
    {
        internal SubfolderFullPathMapper()
        {
        }

        public override string Invoke(string folder)
        {
            return new global::System.IO.DirectoryInfo(folder).FullName;
        }
    }

    /// <summary>
    /// Flattens one nested folder into the same top target, so files from any depth end in one
    /// place.
    /// </summary>
    [global::System.Serializable()]
    internal class SubfolderFlattenIntoTarget : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        public string target;

        internal SubfolderFlattenIntoTarget(string target)
        {
            this.target = target;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string x)
        {
            global::Main.FlattenFolderInto(x, this.target);
            return null;
        }
    }

    /// <summary>
    /// Pairs a file with its destination under target, keeping the file name: "/t/x/a.mkv" becomes
    /// ("/t/x/a.mkv", "/t/a.mkv").
    /// </summary>
    [global::System.Serializable()]
    internal class FileTargetPairMapper : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Tuple<string, string>>
    {
        public string target;

        internal FileTargetPairMapper(string target)
        {
            this.target = target;
        }

        public override global::Microsoft.FSharp.Core.Tuple<string, string> Invoke(string x)
        {
            return new global::Microsoft.FSharp.Core.Tuple<string, string>(x, global::System.IO.Path.Combine(this.target, global::System.IO.Path.GetFileName(x)));
        }
    }

    /// <summary>
    /// Moves a file from the first path of the pair to the second; File.Move throws when the second
    /// already exists.
    /// </summary>
    [global::System.Serializable()]
    internal class FilePairMover : global::Microsoft.FSharp.Core.FastFunc<global::Microsoft.FSharp.Core.Tuple<string, string>, global::Microsoft.FSharp.Core.Unit>
    {
        internal FilePairMover()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Tuple<string, string> tupledArg)
        {
            global::System.IO.File.Move(tupledArg.Item1, tupledArg.Item2);
            return null;
        }
    }

    /// <summary>
    /// Moves one whole subfolder into the target folder.
    /// </summary>
    [global::System.Serializable()]
    internal class FolderMover : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        public string targetPath;

        internal FolderMover(string targetPath)
        {
            this.targetPath = targetPath;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string x)
        {
            global::Main.MoveFolderInto(x, this.targetPath);
            return null;
        }
    }

    /// <summary>
    /// Moves one file into the target folder.
    /// </summary>
    [global::System.Serializable()]
    internal class FileMover : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        public string targetPath;

        internal FileMover(string targetPath)
        {
            this.targetPath = targetPath;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string x)
        {
            global::Main.moveFile(x, this.targetPath);
            return null;
        }
    }

    /// <summary>
    /// Continues the file collection in one subfolder, adding to the same list.
    /// </summary>
    [global::System.Serializable()]
    internal class FileCollector : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        public global::System.Collections.Generic.List<string> ret;

        internal FileCollector(global::System.Collections.Generic.List<string> ret)
        {
            this.ret = ret;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string path)
        {
            global::Main.CollectFilesInto(this.ret, path);
            return null;
        }
    }

    /// <summary>
    /// Continues the empty-folder removal inside one surviving subfolder.
    /// </summary>
    [global::System.Serializable()]
    internal class EmptyFolderCleaner : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        internal EmptyFolderCleaner()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string path)
        {
            global::Main.deleteEmptyFolders(path);
            return null;
        }
    }

    /// <summary>
    /// Selects folders with no file at any depth for deletion.
    /// </summary>
    [global::System.Serializable()]
    internal class EmptyFolderFilter : global::Microsoft.FSharp.Core.FastFunc<string, bool>
    {
        internal EmptyFolderFilter()
        {
        }

        public override bool Invoke(string x)
        {
            return global::Main.hasFiles(x) == false;
        }
    }

    /// <summary>
    /// Deletes one folder tree; deleteEmptyFolders passes it only folders with no files.
    /// </summary>
    [global::System.Serializable()]
    internal class FolderDeleter : global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
        internal FolderDeleter()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(string x)
        {
            global::System.IO.Directory.Delete(x, true);
            return null;
        }
    }

    /// <summary>
    /// Lets hasFiles test each subfolder recursively.
    /// </summary>
    [global::System.Serializable()]
    internal class FolderHasFilesFilter : global::Microsoft.FSharp.Core.FastFunc<string, bool>
    {
        internal FolderHasFilesFilter()
        {
        }

        public override bool Invoke(string x)
        {
            return global::Main.hasFiles(x);
        }
    }

    /// <summary>
    /// Storage for the scalar settings properties above; the list settings live in
    /// App.Workspace.WorkspaceState instead.
    /// </summary>
    internal static bool DeleteAfterUnpackFlag;

    internal static string BackupPathValue;

    internal static string TempFolderValue;

    internal static bool RecursiveFlag;

    internal static bool FlattenFlag;

    internal static string OutputFolderValue;

    internal static string RunAfterUnpackValue;

    internal static bool PrintOptionsFlag;

    internal static bool VerboseFlag;

    /// <summary>
    /// Returns a new printer for SeqModule.iter, with the item type taken from the call site.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.FastFunc<a, global::Microsoft.FSharp.Core.Unit> CreateConsolePrinter<a>()
    {
        return new global::Main.ConsolePrinter<a>();
    }

    /// <summary>
    /// Strips the three-character prefix that every value option has; "-o:out" gives "out", while
    /// "-o:" alone throws "Incorrect option: -o:".
    /// </summary>
    internal static string GetOptionValue(string arg)
    {
        var option = arg.Substring(3);
        if (global::System.String.IsNullOrEmpty(option))
        {
            var str = "Incorrect option: " + arg;
            throw new global::Microsoft.FSharp.Core.FailureException(str);
        }
        else
        {
            return option;
        }
    }

    /// <summary>
    /// "-s:a,b" appends "a" and "b"; "-s:" clears the list so a later source can drop names
    /// inherited from config files. Pieces are added as written, without trimming, and empty pieces
    /// from ",," are kept.
    /// </summary>
    internal static void AddOptionList(string arg, global::System.Collections.Generic.List<string> optionList)
    {
        var option = arg.Substring(3);
        if (global::System.String.IsNullOrEmpty(option))
        {
            optionList.Clear();
        }
        else
        {
            optionList.AddRange(option.Split(','));
        }
    }

    /// <summary>
    /// Handles value options and archive paths. Any argument not starting with "-" counts as an
    /// archive: it is resolved against the current directory, must exist, and is added once. Any
    /// other dash argument that is not "-R:" throws "Unknown option".
    /// </summary>
    internal static void ApplyArgument(string arg, global::Microsoft.FSharp.Core.Unit unit_var)
    {
        if (arg.StartsWith("-b:")) { global::Main.backupPath = global::Main.GetOptionValue(arg); return; }
        if (arg.StartsWith("-s:")) { global::Main.AddOptionList(arg, global::Main.skipFolders); return; }
        if (arg.StartsWith("-e:")) { global::Main.AddOptionList(arg, global::Main.extensions); return; }
        if (arg.StartsWith("-p:")) { global::Main.passwords.Add(global::Main.GetOptionValue(arg)); return; }
        if (arg.StartsWith("-t:")) { global::Main.tempFolder = global::Main.makeTempFolderName(global::Main.GetOptionValue(arg)); return; }
        if (arg.StartsWith("-") == false)
        {
            var fullPath = global::System.IO.Path.GetFullPath(arg);
            if (global::System.IO.File.Exists(fullPath) == false)
            {
                throw new global::Microsoft.FSharp.Core.FailureException("Unknown file " + arg);
            }
            else
            {
                // The check compares resolved full paths, so "a.rar" and "./a.rar" add one entry;
                // the comparison is exact, including letter case.
                if (global::Main.archives.Contains(fullPath) == false)
                {
                    global::Main.archives.Add(fullPath);
                }
                else
                {
                }
            }
        }
        else if (arg.StartsWith("-R:")) { global::Main.runAfterUnpack = global::Main.GetOptionValue(arg); return; }
        else
        {
            throw new global::Microsoft.FSharp.Core.FailureException("Unknown option " + arg);
        }
    }

    /// <summary>
    /// Extracts every file entry of one archive into target with one password, skipping directory
    /// entries, and returns the full paths of all volumes involved, last-opened first and the named
    /// archive last. Close runs in finally, so the archive is closed even when extraction throws
    /// and unpack retries.
    /// </summary>
    internal static global::Microsoft.FSharp.Collections.FSharpList<string> ExtractArchive(string archive, string target, string password)
    {
        var ar = new global::RarWrapper.Unrar(archive);
        ar.DestinationPath = target;
        ar.Open(global::RarWrapper.Unrar.OpenMode.Extract);
        var archiveFolder = global::System.IO.Path.GetDirectoryName(archive);
        // The list starts with the named archive itself, so it is returned even when no further
        // volume is opened.
        var archives = new global::Microsoft.FSharp.Core.Ref<global::Microsoft.FSharp.Collections.FSharpList<string>>(new global::Microsoft.FSharp.Collections.FSharpList<string>._Cons(global::System.IO.Path.GetFullPath(archive), global::Microsoft.FSharp.Collections.FSharpList<string>.uniq_Empty));
        var newHandler = new global::Main.VolumeArchiveCollector(archiveFolder, archives);
        // Both handlers are attached before the header loop below, where extraction happens.
        new global::Main.NewVolumeEventSource(ar).Add(newHandler);
        var passwordHandler = new global::Main.PasswordSetter(password);
        new global::Main.PasswordRequiredEventSource(ar).Add(passwordHandler);
        var msg = new global::Microsoft.FSharp.Text.PrintfFormat<global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>("Processing: %s");
        global::Microsoft.FSharp.Text.Printf.fprintfn<global::Microsoft.FSharp.Core.FastFunc<string, global::Microsoft.FSharp.Core.Unit>>(global::System.Console.Out, msg).Invoke(archives.contents.Head);
        try
        {
            while (ar.ReadHeader())
            {
                // Directory entries are skipped and only file entries are extracted.
                if (ar.CurrentFile.IsDirectory)
                {
                    ar.Skip();
                    continue;
                }
                ar.Extract();
            }
        }
        finally
        {
            ar.Close();
        }
        return archives.contents;
    }

    /// <summary>
    /// Repeatedly extracts the alphabetically first .rar in folder into that same folder and
    /// deletes the volumes it used, until no .rar is left directly in it; nested .rar files
    /// extracted here are found by the next pass. Example: a.part1.rar and a.part2.rar; part1 sorts
    /// first, and when its extraction reports both volumes, both are deleted and the next listing
    /// is empty.
    /// </summary>
    internal static void UnpackArchivesIn(string folder)
    {
        while (true)
        {
            var files = global::Microsoft.FSharp.Collections.ListModule.sort<string>(global::Microsoft.FSharp.Collections.ListModule.of_array<string>(global::System.IO.Directory.GetFiles(folder, "*.rar")));
            if (files.Length <= 0)
            {
                break;
            }
            global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.RarFileDeleter(), global::Main.unpack(files.Head, folder, global::Microsoft.FSharp.Collections.SeqModule.to_list<string>(global::Main.passwords)));
        }
    }

    /// <summary>
    /// Subfolders are listed after UnpackArchivesIn, so folders created by extraction are visited
    /// too.
    /// </summary>
    internal static void UnpackSubfolders(string folder)
    {
        global::Main.UnpackArchivesIn(folder);
        var subdirectories = global::System.IO.Directory.GetDirectories(folder);
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.UnpackFolderAction(), global::Microsoft.FSharp.Collections.SeqModule.map<string, string>(new global::Main.FolderFullPathMapper(), subdirectories));
    }

    /// <summary>
    /// Adds the folder's own files to ret, then recurses into each subfolder with the same list.
    /// </summary>
    internal static void CollectFilesInto(global::System.Collections.Generic.List<string> ret, string path)
    {
        var files = global::System.IO.Directory.GetFiles(path);
        ret.AddRange(global::Microsoft.FSharp.Collections.SeqModule.of_array<string>(files));
        var subdirectories = global::System.IO.Directory.GetDirectories(path);
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.FileCollector(ret), subdirectories);
    }

    /// <summary>
    /// Moves a whole folder into targetDir, keeping its name.
    /// </summary>
    internal static void MoveFolderInto(string folderName, string targetDir)
    {
        var folderInfo = new global::System.IO.DirectoryInfo(folderName);
        global::System.IO.Directory.Move(folderName, global::System.IO.Path.Combine(targetDir, folderInfo.Name));
    }

    /// <summary>
    /// Moves the folder's files into target, then recurses into its subfolders with the same
    /// target, so files at every level end directly in target; the folders themselves stay behind,
    /// empty.
    /// </summary>
    internal static void FlattenFolderInto(string folder, string target)
    {
        var filesPath = global::Microsoft.FSharp.Collections.SeqModule.map<string, global::Microsoft.FSharp.Core.Tuple<string, string>>(new global::Main.FileTargetPairMapper(target), global::System.IO.Directory.GetFiles(folder));
        global::Microsoft.FSharp.Collections.SeqModule.iter<global::Microsoft.FSharp.Core.Tuple<string, string>>(new global::Main.FilePairMover(), filesPath);
        var subFoldersPath = global::Microsoft.FSharp.Collections.SeqModule.map<string, string>(new global::Main.SubfolderFullPathMapper(), global::System.IO.Directory.GetDirectories(folder));
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.SubfolderFlattenIntoTarget(target), subFoldersPath);
    }

    /// <summary>
    /// Tests each direct subfolder against the set; FolderPruner either deletes it or recurses into
    /// it.
    /// </summary>
    internal static void PruneFoldersRecursively(global::Microsoft.FSharp.Collections.Set<string> foldersSet, string path)
    {
        var subdirectories = global::System.IO.Directory.GetDirectories(path);
        var foldersPaths = global::Microsoft.FSharp.Collections.SeqModule.map<string, string>(new global::Main.FolderSetFullPathMapper(), subdirectories);
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.FolderPruner(foldersSet), foldersPaths);
    }

    /// <summary>
    /// Filters the folder's own files first, then recurses into each subfolder with the same
    /// extension set.
    /// </summary>
    internal static void PruneFilesRecursively(global::Microsoft.FSharp.Collections.Set<string> extensionSet, string path)
    {
        var files = global::System.IO.Directory.GetFiles(path);
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.ExtensionFileDeleter(extensionSet), files);
        var subfolders = global::System.IO.Directory.GetDirectories(path);
        global::Microsoft.FSharp.Collections.SeqModule.iter<string>(new global::Main.ExtensionPruner(extensionSet), global::Microsoft.FSharp.Collections.SeqModule.map<string, string>(new global::Main.RelativePathMapper(path), subfolders));
    }

    /// <summary>
    /// One argument per non-blank line. Splitting on both '\n' and '\r' handles either line ending,
    /// and trimming turns "  -r  " into "-r"; a line like "-R:play %s" stays one argument with its
    /// space.
    /// </summary>
    internal static global::Microsoft.FSharp.Collections.FSharpList<string> ParseConfigLines(string text)
    {
        return global::Microsoft.FSharp.Collections.SeqModule.to_list<string>(global::Microsoft.FSharp.Collections.SeqModule.filter<string>(new global::Main.NonEmptyLineFilter(), global::Microsoft.FSharp.Collections.SeqModule.map<string, string>(new global::Main.LineTrimmer(), text.Split(new char[] { '\n', '\r' }))));
    }

    /// <summary>
    /// Returns the parsed lines, or None when the file does not exist.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.Option<global::Microsoft.FSharp.Collections.FSharpList<string>> ReadConfigFile(string filename)
    {
        if (global::System.IO.File.Exists(filename))
        {
            var str = global::System.IO.File.ReadAllText(filename);
            return new global::Microsoft.FSharp.Core.Option<global::Microsoft.FSharp.Collections.FSharpList<string>>(global::Main.ParseConfigLines(str));
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Unless "-x" appears among the arguments, reads ".unpacker" from the user profile folder and
    /// ".unpacker" from the current directory and returns their lines, home lines first; None when
    /// neither exists.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.Option<global::Microsoft.FSharp.Collections.FSharpList<string>> ReadDefaultConfig(global::System.Collections.Generic.IEnumerable<string> arr)
    {
        var args = new global::Microsoft.FSharp.Collections.Set<string>(arr);
        if (args.Contains("-x"))
        {
            return null;
        }
        else
        {
            var configFile = global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile), ".unpacker");
            var homeConfig = global::Main.ReadConfigFile(configFile);
            var workConfig = global::Main.ReadConfigFile(".unpacker");
            return homeConfig != null
                    ? (workConfig != null
                        ? new global::Microsoft.FSharp.Core.Option<global::Microsoft.FSharp.Collections.FSharpList<string>>(global::Microsoft.FSharp.Core.Operators.op_Append<string>(homeConfig.Value, workConfig.Value))
                        : new global::Microsoft.FSharp.Core.Option<global::Microsoft.FSharp.Collections.FSharpList<string>>(homeConfig.Value))
                    : (workConfig != null
                        ? new global::Microsoft.FSharp.Core.Option<global::Microsoft.FSharp.Collections.FSharpList<string>>(workConfig.Value)
                        : null);
        }
    }

    /// <summary>
    /// Gathers the lines of every -c: file in command-line order, or None when there is no -c:
    /// argument. to_list forces loading here, so a missing file throws during getArgs.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.Option<global::Microsoft.FSharp.Collections.FSharpList<string>> ExtractConfigArgs(global::Microsoft.FSharp.Collections.FSharpList<string> arr)
    {
        var opts = global::Microsoft.FSharp.Collections.SeqModule.choose<string, string>(new global::Main.ConfigArgumentSelector(), arr);
        if (global::Microsoft.FSharp.Collections.SeqModule.isEmpty<string>(opts))
        {
            return null;
        }
        else
        {
            return new global::Microsoft.FSharp.Core.Option<global::Microsoft.FSharp.Collections.FSharpList<string>>(global::Microsoft.FSharp.Collections.SeqModule.to_list<string>(new global::Main.ConfigFileLoader(opts)));
        }
    }
}
