/*
 * Serves folder and file listings for a browsing UI: named user folders plus logical drives, then
 * the visible subfolders, folder shortcuts and supported document or image files in a given
 * directory. Constructing it marks the shared ClientStatus as open. Delete and rename report their
 * result as a string instead of throwing: a fixed success word or the error message.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security.Principal;
using TXTextControl;
using IWshRuntimeLibrary;

namespace DradeRel
{
    public class FileExplorer
    {
        private ClientStatus _explorerStatus;

        /// <summary>
        /// Writes to the singleton, so creating any FileExplorer changes the status that every
        /// other reader sees.
        /// </summary>
        public FileExplorer()
        {
            _explorerStatus = ClientStatus.Instance;
            _explorerStatus.methodStatus = "FileExplorer Working";
            _explorerStatus.processStatus = "Open";
        }

        /// <summary>
        /// Order matters to consumers: the user profile (labelled "This PC"), Desktop, Documents,
        /// then one entry per logical drive. Each drive entry uses the drive's root path and its
        /// name.
        /// </summary>
        public List<UserDriveDirectory> getLocalDrives()
        {
            List<UserDriveDirectory> liDrive = new List<UserDriveDirectory>();

            UserDriveDirectory user = AddDirectoryToList(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\", "This PC");
            if (user.DrivePath != "")
                liDrive.Add(user);

            UserDriveDirectory desktop = AddDirectoryToList(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\", "Desktop");
            if (desktop.DrivePath != "")
                liDrive.Add(desktop);

            UserDriveDirectory documents = AddDirectoryToList(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\", "Documents");
            if (documents.DrivePath != "")
                liDrive.Add(documents);

            foreach (string drive in Environment.GetLogicalDrives())
            {
                Console.WriteLine("Working");
                DriveInfo driveInfo = new DriveInfo(drive);
                UserDriveDirectory TempDrive = new UserDriveDirectory();
                TempDrive.DrivePath = driveInfo.RootDirectory.ToString();
                TempDrive.DriveName = driveInfo.Name;
                liDrive.Add(TempDrive);
            }

            return liDrive;
        }

        public string[] GetThisPCFolders()
        {
            // The array is sized from the same enumeration the loop walks, so every slot is
            // filled. Folders that do not exist on the machine give an empty string.
            string[] folders = new string[Enum.GetValues(typeof(Environment.SpecialFolder)).Length];
            int count = 0;
            foreach (Environment.SpecialFolder item in Enum.GetValues(typeof(Environment.SpecialFolder)))
            {
                folders[count] = Environment.GetFolderPath(item);
                count += 1;
            }
            return folders;
        }

        public UserDriveDirectory AddDirectoryToList(string path, string name)
        {
            UserDriveDirectory tmpDrive = new UserDriveDirectory();
            tmpDrive.DrivePath = path;
            tmpDrive.DriveName = name;
            return tmpDrive;
        }

        public List<UserFolderDirectory> getDrivesFolders(string directory)
        {
            // Drops the final character whenever the path contains a forward slash and is longer
            // than one character. For example, "C:/Data/" becomes "C:/Data".
            if (directory != null && directory.LastIndexOf('/') > -1 && directory.Length != 1)
            {
                directory = directory.Substring(0, directory.Length - 1);
            }

            List<UserFolderDirectory> liFolder = new List<UserFolderDirectory>();
            String drive;
            // A null or empty directory falls back to "/", the root of the current drive.
            if (directory == null || directory.Length <= 0)
                drive = "/";
            else
                drive = directory;

            DirectoryInfo di = new DirectoryInfo(drive);

            // Hidden folders are filtered out. Each child path is built by string concatenation,
            // so drive is expected to end with a separator.
            foreach (DirectoryInfo key in di.GetDirectories().Where(hiddenDir => (hiddenDir.Attributes & FileAttributes.Hidden) == 0).ToArray())
            {
                UserFolderDirectory tmpDir = new UserFolderDirectory();
                tmpDir.Directory = drive;
                tmpDir.DirectoryPath = drive + key.Name + "\\";
                tmpDir.ChildDirectory = key.Name;
                liFolder.Add(tmpDir);
            }
            FileInfo[] link = di.GetFiles("*.lnk").Where(hiddenDir => (hiddenDir.Attributes & FileAttributes.Hidden) == 0).ToArray();
            foreach (FileInfo key in link)
            {
                var extension = "";
                if (key.Extension.Length > 1)
                    extension = key.Extension.Substring(1).ToLower();
                if (File.Exists(drive + key.Name))
                {
                    WshShell shell = new WshShell();
                    // A shortcut whose target has no extension is treated as a folder and listed
                    // under the shortcut's name without ".lnk". Shortcuts to files are skipped.
                    IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(drive + key.Name);
                    if (Path.GetExtension(shortcut.TargetPath) == "")
                    {
                        UserFolderDirectory tmpDir = new UserFolderDirectory();
                        tmpDir.Directory = drive;
                        tmpDir.DirectoryPath = shortcut.TargetPath + "\\";
                        tmpDir.ChildDirectory = key.Name.Replace(".lnk", "");
                        liFolder.Add(tmpDir);
                    }
                }
            }
            return liFolder;
        }

        public List<UserFileDirectory> getDirectoryFiles(string directory)
        {
            if (directory != null && directory.LastIndexOf('/') > -1 && directory.Length != 1)
            {
                directory = directory.Substring(0, directory.Length - 1);
            }

            List<UserFileDirectory> liFile = new List<UserFileDirectory>();
            String drive;
            if (directory == null || directory.Length <= 0)
                drive = "/";
            else
                drive = directory;

            DirectoryInfo di = new DirectoryInfo(drive);

            // FileInfo objects compare by reference, so Union does not merge the same file
            // returned by two patterns. On Windows a three-letter pattern such as "*.doc" also
            // matches ".docx", so overlaps do occur.
            FileInfo[] array = di.GetFiles("*.jpg").Union(di.GetFiles("*.png"))
                .Union(di.GetFiles("*.pdf"))
                .Union(di.GetFiles("*.doc"))
                .Union(di.GetFiles("*.htm"))
                .Union(di.GetFiles("*.html"))
                .Union(di.GetFiles("*.gif"))
                .Union(di.GetFiles("*.bmp"))
                .Union(di.GetFiles("*.tif"))
                .Union(di.GetFiles("*.tiff"))
                .Union(di.GetFiles("*.jpeg"))
                .Union(di.GetFiles("*.rtf"))
                .Union(di.GetFiles("*.xls"))
                .Union(di.GetFiles("*.txt"))
                .Union(di.GetFiles("*.docx"))
                .Union(di.GetFiles("*.xlsx"))
                .Union(di.GetFiles("*.pptx")).ToArray();

            List<string> temp = new List<string>();
            // The temp list of names keeps only the first entry per file name, which removes the
            // duplicates produced by the overlapping patterns.
            foreach (FileInfo key in array.Where(hiddenFile => (hiddenFile.Attributes & FileAttributes.Hidden) == 0).ToArray()) // to exclude hidden files from list
            {
                var extension = "";
                // ".PDF" becomes "pdf". A name with no extension, or ending in a bare dot, gives
                // an empty string.
                if (key.Extension.Length > 1)
                    extension = key.Extension.Substring(1).ToLower();
                UserFileDirectory tmpDir = new UserFileDirectory();
                tmpDir.FileName = key.Name;
                tmpDir.FilePath = drive + key.Name;
                // Doubles every backslash, so C:\a.txt becomes C:\\a.txt.
                tmpDir.FilePath = tmpDir.FilePath.Replace("\\", "\\\\"); // to handle special character path
                tmpDir.FileExt = extension;
                // Integer division truncates: 1500 bytes gives "1", and any file under 1024 bytes
                // gives "0".
                tmpDir.FileSizeinKB = (key.Length / 1024).ToString();
                tmpDir.ModifiedDate = key.LastWriteTime.ToShortDateString();
                if (!temp.Contains(tmpDir.FileName))
                {
                    temp.Add(tmpDir.FileName);
                    liFile.Add(tmpDir);
                }
            }
            return liFile;
        }

        /// <summary>
        /// Returns "deleted" on success. A false result from the recycle-bin call is reported as
        /// the in-use message, and any exception returns its message.
        /// </summary>
        public string DeleteFile(string path)
        {
            string success = "deleted";
            try
            {
                if(!FileOperationAPIWrapper.MoveToRecycleBin(path))
                {
                    success = "The process cannot access the file because it is being used by another process.";
                }
            }
            catch (Exception ex)
            {
                success = ex.Message;
            }
            return success;
        }

        /// <summary>
        /// Returns "rename" on success, otherwise the exception's message, such as when the target
        /// already exists or the source is missing.
        /// </summary>
        public string RenameFile(string oldpath, string newpath)
        {
            string success = "rename";
            try
            {
                File.Move(oldpath, newpath);
            }
            catch (Exception ex)
            {
                success = ex.Message;
            }
            return success;
        }
    }
}
