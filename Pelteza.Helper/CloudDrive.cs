/*
 * Names the cloud storage services a caller can choose, plus NONE.
 */
namespace Pelteza.Helper
{
    public class CloudDrive
    {

        public enum TYPE
        {
            NONE,
            SKYDRIVE,
            GOOGLEDRIVE,
            DROPBOX
        }
    }
}
