/*
 * Plain data holder pairing a path with a display label. FileExplorer fills it for user folders
 * and logical drives, and neither property is validated.
 */
namespace DradeRel
{
    public class UserDriveDirectory 
    {
        private string _drivePath;
        public string DrivePath
        {
            get
            {
                return _drivePath;
            }
            set
            {
                _drivePath = value;
            }
        }

        private string _driveName;
        public string DriveName
        {
            get
            {
                return _driveName;
            }
            set
            {
                _driveName = value;
            }
        }
    }
}
