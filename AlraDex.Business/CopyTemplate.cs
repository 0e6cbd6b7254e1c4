/*
 * Copies one file into a per-user folder under the application base directory, renaming it to the
 * given name with .doc appended, replacing an earlier copy of the same name.
 */
using System;
using System.IO;

namespace AlraDex.Business
{
    public class CopyTemplate
    {
        public void copyToUserDir(string filePath, string fileName, string userDirName)
        {
            string userdirPath = AppDomain.CurrentDomain.BaseDirectory;
            string strTempFile = Path.Combine(userdirPath, "Users", userDirName, fileName + ".doc");
            File.Copy(filePath, strTempFile, true);
        }
    }
}
