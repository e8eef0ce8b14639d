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
            Extensions = new System.Collections.Generic.List<string>();
            SkipFolders = new System.Collections.Generic.List<string>();
            Passwords = new System.Collections.Generic.List<string>();
            // "." is resolved against the current directory at the time of use, not at startup.
            Main.OutputFolderValue = ".";
            Main.RunAfterUnpackValue = "";
            Archives = new System.Collections.Generic.List<string>();
            Main.PrintOptionsFlag = false;
            Main.VerboseFlag = false;
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static System.Collections.Generic.List<string> Extensions;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static System.Collections.Generic.List<string> SkipFolders;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static System.Collections.Generic.List<string> Passwords;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static System.Collections.Generic.List<string> Archives;
        // Written first in Main.main, so that the static constructor sets the defaults before the arguments are read.
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int Init;
    }
}
