/*
 * Copies the score folder and single exam data files into a fixed backup folder on drive D,
 * creating folders first where they are missing.
 */
using System.Windows.Forms;

using Models;
using Common;


namespace BLL.TDAL
{
    public class BackupFilesService
    {
        public void BackUserScore()
        {
            // The backup root ends in a backslash, so plain concatenation gives D:\ksdata\ksdata.
            string destFile = getBackupFolder() + "ksdata";

            FileSystemOperation.CopyFolder(CommonData.ksdataPath, destFile);
        }

        public void BackExamData(string sourceFile)
        {

           
            string destFolder = this.getBackupFolder() + "zxrditdata";
            FileSystemOperation.CreateFolderIfNotExist(destFolder);
            FileSystemOperation.CopyFile(sourceFile, destFolder, "");
        }

        private string getBackupFolder()
        {
            string folder = "D:\\ksdata\\";
            FileSystemOperation.CreateFolderIfNotExist(folder);
            return folder;
     }
    }
}
