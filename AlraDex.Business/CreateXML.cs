/*
 * Serializes an object to Users\<userDir>\<third dotted part of its type name>.xml under the
 * application base directory, and rejects any path that resolves outside Users. The file is first
 * created empty, then written by XmlSerializer through a UTF-8 XmlTextWriter. Every exception,
 * including that rejection, is printed to the console and rethrown.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace AlraDex.Business
{
    public class CreateXML
    {
        public void createObj(object pObject, String userDir)
        {
            try
            {
                // Write the data to an XML file
                String[] names;
                String xmlPath;

                String objects = pObject.GetType().ToString();

                // For AlraDex.Business.Student, names[2] is Student. A type name with fewer than
                // three parts throws, and the catch logs that.
                names = objects.Split('.');
                String usersRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Users"));
                xmlPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Users" + Path.DirectorySeparatorChar + userDir + Path.DirectorySeparatorChar + names[2] + ".xml"));
                // The trailing separator stops a sibling folder such as Users2 from passing the
                // prefix test.
                String rootPrefix = usersRoot.EndsWith(Path.DirectorySeparatorChar.ToString()) ? usersRoot : usersRoot + Path.DirectorySeparatorChar;
                if (!xmlPath.StartsWith(rootPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("The user folder must lie inside the Users folder.", "userDir");
                }

                MemoryStream dataStream = new MemoryStream();
                XmlSerializer serializer = new XmlSerializer(pObject.GetType());
                FileStream outputStream = new FileStream(xmlPath, FileMode.Create);
                outputStream.Close();
                XmlTextWriter xtw = new XmlTextWriter(xmlPath, System.Text.Encoding.UTF8);
                try
                {
                    serializer.Serialize(xtw, pObject);
                }
                finally
                {
                    xtw.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw e;
            }
        }
    }
}
