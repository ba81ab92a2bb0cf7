/*
 * Folder and file names the upgrade code joins onto the application base directory.
 */
namespace UpgradeUtilities
{
    class Consts
    {
        public const string FILE_APPLIST = "AppList.xml";

        public const string FOLDER_EXTAPPS = "products";

        public const string FOLDER_BACKUP = "Backup";

        public const string FOLDER_DOWNLOAD = "Upgrade";
    }
}
