/*
 * Two plain data holders with only string properties: the first describes a folder by its path,
 * child directory and directory, and the second describes a file by name, path, extension, size
 * and modified date. Neither class validates or converts anything, so whatever string is set is
 * returned unchanged, including null.
 */
namespace DradeRel
{
    public class UserFolderDirectory
    {
        private string _Directorypath;

        public string DirectoryPath
        {
            get { return _Directorypath; }
            set { _Directorypath = value; }
        }
        private string _Childdirectory;
        public string ChildDirectory
        {
            get { return _Childdirectory; }
            set { _Childdirectory = value; }
        }
        private string _Directory;
        public string Directory
        {
            get { return _Directory; }
            set { _Directory = value; }
        }
    }

    public class UserFileDirectory
    {
        private string _FileName;

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        private string _FilePath;

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        private string _FileExt;

        public string FileExt
        {
            get { return _FileExt; }
            set { _FileExt = value; }
        }
        /// <summary>
        /// The size is held as a string, so comparing sizes as text puts "9" after "10".
        /// </summary>
        private string _FileSizeinKB;

        public string FileSizeinKB
        {
            get { return _FileSizeinKB; }
            set { _FileSizeinKB = value; }
        }
        /// <summary>
        /// The date is also text, and its format depends on whoever sets it.
        /// </summary>
        private string _ModifiedDate;

        public string ModifiedDate
        {
            get { return _ModifiedDate; }
            set { _ModifiedDate = value; }
        }
    }
}
