/*
 * Reports whether a file name contains any character that File.ConvertToValidFilename replaces.
 */
using System;

namespace AlraLio.Utility.FileIO
{
   public class FileValidator : IFileValidator
   {
      public bool ContainsIllegalCharacters(string filename)
      {
         return filename.IndexOfAny(File.DISALLOWED_CHARS) >= 0;
      }
   }
}
