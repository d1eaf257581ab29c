/*
 * Finds a localized copy of a file by trying the full culture folder, then the neutral language
 * folder, then a default folder, and throws ApplicationException if none has it. For culture
 * "fr-CA" and relative path "help.htm" it tries root\fr-CA\help.htm, root\fr\help.htm, then
 * default\help.htm, returning the first full path that exists.
 */
using System;
using System.Globalization;
using System.IO;

namespace AlraLio.Utility.Globalization
{
   public class TranslatedFileFinder
   {
      private CultureInfo m_culture;
      private string m_strRootFolder;
      private string m_strDefaultFolder;

      public TranslatedFileFinder(CultureInfo culture, string strRootFolder, string strDefaultFolder)
      {
         m_culture = culture;
         m_strRootFolder = strRootFolder;
         m_strDefaultFolder = strDefaultFolder;
      }

      /// <summary>
      /// Leaves all fields null.
      /// </summary>
      protected TranslatedFileFinder()
      {
      }

      public virtual string GetTranslatedFile(string strRelativeFilePath)
      {
         FileInfo fileInfo = new FileInfo(m_strRootFolder + @"\" + m_culture.Name + @"\" + strRelativeFilePath);

         if (fileInfo.Exists)
         {
            return fileInfo.FullName;
         }

         int iDash = m_culture.Name.IndexOf('-');

         // A culture name without a dash, such as "fr" or an empty invariant name, skips the
         // neutral-language step.
         if (iDash > 0)
         {
            fileInfo = new FileInfo(m_strRootFolder + @"\" + m_culture.Name.Substring(0, iDash) + @"\" + strRelativeFilePath);

            if (fileInfo.Exists)
            {
               return fileInfo.FullName;
            }
         }

         fileInfo = new FileInfo(m_strDefaultFolder + @"\" + strRelativeFilePath);

         if (fileInfo.Exists)
         {
            return fileInfo.FullName;
         }

         throw new ApplicationException(string.Format(ResourceBundleAlraLioUtility.GetResourceBundle().GetString("Could not find file {0}."), new object[] { strRelativeFilePath }));
      }
   }
}
