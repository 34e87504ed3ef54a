using System;
using System.Linq;
using System.Reflection;

namespace CRR_Manager
{
    class Utilities
    {
        /**
         * @brief    Check whether a string starts with another string.
         * 
         * Given two string arguments, examine the second string to see if it
         * starts with the first string.  The match is case sensitive.  For
         * example "def" is a match for "defghi".
         *
         * @param   sPrefix The string being sought.
         * @param   sString The string being examined.
         *
         * @return  True if it is a match, false if not.
         */
        public static bool PrefixMatch(string sPrefix, string sString)
        {
            // The length test must come first, because Substring throws when sPrefix is longer
            // than sString.
            return (sString.Length >= sPrefix.Length
                && sPrefix == sString.Substring(0, sPrefix.Length));
        }

        /// <summary>
        /// Returns the text after the last backslash, so "C:\rules\a.xml" gives "a.xml". Only '\\'
        /// is treated as a separator. A path with no backslash comes back whole, and one ending in
        /// a backslash gives "".
        /// </summary>
        public static string FileNameFromPath(string sFilePath)
        {
            string[] fileParts = sFilePath.Split('\\');
            int iMaxIndex = fileParts.Length;
            if (0 < iMaxIndex)
            {
                return fileParts[iMaxIndex - 1];
            }
            return "";
        }

        /**
         * @brief    Create a disk file from a resource embedded in the executable.
         *
         * Given resource and file names, find the resource and create a disk
         * file from its contents.  If the creation is successful, return true.
         * If the resource is not found or there is any problem accessing the
         * newly created disk file, return false.
         * 
         * @param   sNewFilePath    The path to the desired disk file.
         * @param   sResourcePath   The path to the resource.
         *
         * @return  True if it succeeds, false if it fails.
         */
        public static bool CreateFileFromResource(string sNewFilePath, string sResourcePath)
        {
            // Any exception turns into a false return. That includes a missing resource, where the
            // stream is null and the reader constructor throws, and a destination that cannot be
            // written.
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                System.IO.Stream s = assembly.GetManifestResourceStream(sResourcePath);
                System.IO.BinaryReader rdr = new System.IO.BinaryReader(s);
                // The whole resource is read into memory at once, so its length must fit in an
                // int.
                byte[] haul = rdr.ReadBytes((int)s.Length);
                rdr.Close();
                // FileMode.Create overwrites any existing file at sNewFilePath.
                using (System.IO.FileStream fs = new System.IO.FileStream(sNewFilePath, System.IO.FileMode.Create))
                    fs.Write(haul, 0, haul.Length);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
