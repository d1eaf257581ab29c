/*
 * Static file-name helpers: deleting a file even when it is read-only, testing whether a name can
 * be created as a file in the user's application data folder, and replacing disallowed characters
 * with a dash. The disallowed set is shared with FileValidator.
 */
using System;
using System.IO;

namespace AlraLio.Utility.FileIO
{
   public class File
   {
      internal static readonly char[] DISALLOWED_CHARS = { '/', '\\', ':', '*', '?', '\"', '<', '>', '|' };
      private const char VALID_FILENAME_CHAR = '-';

      protected File()
      {}

      public static void Delete(string strFileSpec)
      {
         if (System.IO.File.Exists(strFileSpec))
         {
            // Clears the read-only and other attributes so the delete is not refused.
            System.IO.File.SetAttributes(strFileSpec, System.IO.FileAttributes.Normal);
            System.IO.File.Delete(strFileSpec);
         }
      }

      public static bool CheckAndTestFileCreation(string strValidate)
      {
         bool bValid = false;

         // The name must avoid both the local disallowed set and the platform's invalid path
         // characters.
         if ((strValidate.IndexOfAny(DISALLOWED_CHARS) == -1) && (strValidate.IndexOfAny(Path.GetInvalidPathChars()) == -1))
         {
            try
            {
               string tempFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), strValidate);
               // A file of that name already there is neither emptied nor deleted.
               bool bExists = System.IO.File.Exists(tempFileName);
               if (!bExists)
               {
                  System.IO.File.Create(tempFileName).Close();
               }
               bValid = true;

               try
               {
                  if (!bExists)
                  {
                     System.IO.File.Delete(tempFileName);
                  }
               }
               catch
               {}                  
            }
            catch (ArgumentException)
            {}
         }
         // False means a disallowed character or an ArgumentException; other IO errors propagate
         // to the caller.
         return bValid;
      }

      public static string ConvertToValidFilename(string filename)
      {
         if (filename.Length == 0)
         {
            throw new ArgumentException("filename");
         }

         foreach (char c in DISALLOWED_CHARS)
         {
            // Example: "a/b:c" becomes "a-b-c".
            if (filename.IndexOf(c) > -1)
            {
               filename = filename.Replace(c, VALID_FILENAME_CHAR);
            }
         }
         return filename;
      }
   }
}
