namespace App.Workspace
{
    /// <summary>
    /// Process-wide option and bookkeeping state, set once by the static constructor before the
    /// first access to any member of this class.
    /// </summary>
    static class WorkspaceState
    {
        static WorkspaceState()
        {
            Main.DeleteAfterUnpackFlag = false;
            Main.BackupPathValue = "";
            // The temp work folder name is derived from the system temp path at startup, so each
            // run gets its own folder there.
            Main.TempFolderValue = Main.makeTempFolderName(System.IO.Path.GetTempPath());
            Main.RecursiveFlag = false;
            Main.FlattenFlag = false;
            TempFiles = new System.Collections.Generic.List<string>();
            CreatedFolders = new System.Collections.Generic.List<string>();
            SourcePaths = new System.Collections.Generic.List<string>();
            // "." is resolved against the current directory at the time of use, not at startup.
            Main.OutputFolderValue = ".";
            Main.RunAfterUnpackValue = "";
            Errors = new System.Collections.Generic.List<string>();
            Main.PrintOptionsFlag = false;
            Main.VerboseFlag = false;
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static System.Collections.Generic.List<string> TempFiles;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static System.Collections.Generic.List<string> CreatedFolders;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static System.Collections.Generic.List<string> SourcePaths;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static System.Collections.Generic.List<string> Errors;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int RetryCount;
    }
}
