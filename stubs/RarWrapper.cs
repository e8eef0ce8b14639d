// Stand-in for RarWrapper, the managed wrapper over the native unrar library: it hands the RAR reading on to SharpCompress.
namespace RarWrapper
{
    public delegate void NewVolumeHandler(object sender, global::RarWrapper.NewVolumeEventArgs e);

    public delegate void PasswordRequiredHandler(object sender, global::RarWrapper.PasswordRequiredEventArgs e);

    public class NewVolumeEventArgs : global::System.EventArgs
    {
        public NewVolumeEventArgs(string volumeName)
        {
            this.VolumeName = volumeName;
        }

        public string VolumeName { get; }
    }

    public class PasswordRequiredEventArgs : global::System.EventArgs
    {
        public string Password { get; set; }

        public bool ContinueOperation { get; set; }
    }

    // Both events are raised from ReadHeader or Extract, never from Open.
    public class Unrar
    {
        public enum OpenMode
        {
            Extract
        }

        private readonly string archivePath;

        private string password;

        private global::SharpCompress.Archives.Rar.IRarArchive archive;

        private global::System.Collections.Generic.List<global::SharpCompress.Archives.IArchiveEntry> entries;

        private global::System.Collections.Generic.List<global::SharpCompress.Common.IVolume> volumes;

        private int index = -1;

        private int lastVolume;

        public Unrar(string archivePath)
        {
            this.archivePath = archivePath;
        }

        public event global::RarWrapper.NewVolumeHandler NewVolume;

        public event global::RarWrapper.PasswordRequiredHandler PasswordRequired;

        public string DestinationPath { get; set; }

        public global::SharpCompress.Archives.IArchiveEntry CurrentFile { get; private set; }

        /// <summary>
        /// The mode is ignored in this stub; RarWrapper's Unrar uses it to open the archive either
        /// for listing or for extraction.
        /// </summary>
        public void Open(global::RarWrapper.Unrar.OpenMode mode)
        {
            this.archive = global::SharpCompress.Archives.Rar.RarArchive.OpenArchive(this.archivePath, new global::SharpCompress.Readers.ReaderOptions { Password = this.password });
            this.entries = new global::System.Collections.Generic.List<global::SharpCompress.Archives.IArchiveEntry>(this.archive.Entries);
            this.volumes = new global::System.Collections.Generic.List<global::SharpCompress.Common.IVolume>(this.archive.Volumes);
        }

        // Moves to the next entry, first announcing each volume that it reaches into.
        public bool ReadHeader()
        {
            this.index++;
            if (this.index >= this.entries.Count)
            {
                return false;
            }
            this.CurrentFile = this.entries[this.index];
            while (this.lastVolume < this.CurrentFile.VolumeIndexLast)
            {
                this.lastVolume++;
                this.NewVolume?.Invoke(this, new global::RarWrapper.NewVolumeEventArgs(this.volumes[this.lastVolume].FileName));
            }
            return true;
        }

        // Entries are read only when extracted, so there is nothing to pass over.
        public void Skip()
        {
        }

        public void Extract()
        {
            if (this.CurrentFile.IsEncrypted && this.password == null)
            {
                this.AskPassword();
            }
            var entry = this.CurrentFile;
            var path = global::System.IO.Path.Combine(this.DestinationPath, entry.Key);
            global::System.IO.Directory.CreateDirectory(global::System.IO.Path.GetDirectoryName(path));
            var crc = new global::System.IO.Hashing.Crc32();
            using (var input = entry.OpenEntryStream())
            using (var output = global::System.IO.File.Create(path))
            {
                var buffer = new byte[81920];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    crc.Append(new global::System.ReadOnlySpan<byte>(buffer, 0, read));
                    output.Write(buffer, 0, read);
                }
            }
            // SharpCompress checks no CRC of RAR 3/4 encrypted entries; RAR 5 ones carry another checksum that it checks.
            if (entry.IsEncrypted && this.archive.MinVersion < 5 && crc.GetCurrentHashAsUInt32() != (uint)entry.Crc)
            {
                global::System.IO.File.Delete(path);
                throw new global::System.IO.IOException("CRC error in the encrypted file " + entry.Key + " (wrong password?)");
            }
        }

        public void Close()
        {
            this.archive.Dispose();
        }

        // Asks the handler for the password, then opens the archive again with it at the same entry.
        private void AskPassword()
        {
            var args = new global::RarWrapper.PasswordRequiredEventArgs();
            this.PasswordRequired?.Invoke(this, args);
            if (args.ContinueOperation == false || global::System.String.IsNullOrEmpty(args.Password))
            {
                throw new global::System.IO.IOException("No password for the encrypted file " + this.CurrentFile.Key);
            }
            this.password = args.Password;
            this.Close();
            this.Open(global::RarWrapper.Unrar.OpenMode.Extract);
            this.CurrentFile = this.entries[this.index];
        }
    }
}
