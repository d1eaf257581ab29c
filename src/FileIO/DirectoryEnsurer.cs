using System.IO;

namespace AlraLio.Utility.FileIO
{
   /// <summary>
   /// This class is used to ensure that subdirectory exists before
   /// trying to read or write to it.
   /// </summary>
   public class DirectoryEnsurer
   {
      private DirectoryInfo m_dirInfo;

      public DirectoryEnsurer(DirectoryInfo dirInfo)
      {
         m_dirInfo = dirInfo;
      }

      /// <summary>
      /// This constructor is for dervied classes so they can initialize
      /// the m_dirInfo object themselves if they need to do it after
      /// an object is constructed.
      /// </summary>
      protected DirectoryEnsurer()
      { }

      /// <summary>
      /// This is an accessor to the base directory.
      /// </summary>
      /// <returns>The base directory.</returns>
      public string GetBaseDirectory()
      {
         return m_dirInfo.FullName;
      }

      /// <summary>
      /// This returns the full name of the specified subdirectory.
      /// If the subdirectory doesn't exist, it will created.
      /// </summary>
      /// <param name="strSubDir">The subdirectory to create.</param>
      /// <returns>The full name of the subdirectory.</returns>
      public virtual string EnsureSubDirectory(string strSubDir)
      {
         // CreateSubdirectory also returns the subdirectory when it already exists, so repeated
         // calls give the same path.
         DirectoryInfo createdSubDir = m_dirInfo.CreateSubdirectory(strSubDir);
         return createdSubDir.FullName;
      }

      /// <summary>
      /// This method will make sure that the directory where a file of a certain name is supposed
      /// to be will exist, if it doesn't already.
      /// </summary>
      /// <param name="strFileName">The file with the directory to ensure.</param>
      public static void EnsureDirectory(string strFileName)
      {
         // Only the directory part of the path is used. The file itself is neither created nor
         // checked.
         FileInfo fileInfo = new FileInfo(strFileName);
         DirectoryInfo dirInfo = fileInfo.Directory;

         // Create runs only when the folder is missing.
         if (!dirInfo.Exists)
         {
            dirInfo.Create();
         }
      }
   }

}
