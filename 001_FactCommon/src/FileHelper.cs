using System.IO;
using System.Text;

namespace Fact.Common 
{
/// <summary>
/// Common File functionality
/// </summary>
public class FileHelper
{
    private FileHelper(){}

    /// <summary>
    /// Checks if directory already exists; else, if it does not exist, creates one.
    /// </summary>
    /// <param name="parentDir">Name of the parent folder.</param>
    /// <param name="subDirName">Name of the subDirectory.</param>
    /// <returns>the complete subdirectory path</returns>
    public static  string  CreateDirIfNotExist ( string parentDir, string subDirName )
    {
        // The parts are joined with a backslash, so parentDir should not end with one or the path
        // will hold a doubled separator. The returned string is built from the inputs, not read
        // back from the file system.
        string completeDirPath = parentDir + @"\" + subDirName;

        DirectoryInfo  subDirInfo = new DirectoryInfo ( completeDirPath );

        // If dir already exists, simply return.
        if ( subDirInfo.Exists )  return completeDirPath;

        // Create subfolder.
        DirectoryInfo  parentDirInfo = new DirectoryInfo ( parentDir );
        // The subfolder is created relative to parentDir. The method returns the same joined path
        // whether the folder existed or was just created.
        parentDirInfo . CreateSubdirectory ( subDirName );

        return completeDirPath;
    }


    public static  string  GetFullPath ( string dirPath, string fileName, string fileExt )
    {
        // Example: ("C:\out", "report", "xml") gives "C:\out\report.xml". Pass fileExt without its
        // leading dot.
        return  dirPath + @"\" + fileName + "." + fileExt;
    }


    public static  FileInfo  SaveFile ( string completeFilePath, string contents )
    {
        FileInfo  fileInfo = new FileInfo ( completeFilePath );

        // If file already exist, overwrite it.
        if ( fileInfo.Exists )
        {
            // The old file is deleted first, so the new content is always written into an empty
            // file.
            fileInfo.Delete();
        }

        // CreateText writes UTF-8, which matches the encoding the string overload of LoadFile
        // reads with.
        StreamWriter  streamWriter = fileInfo.CreateText();
        streamWriter.Write ( contents );
        streamWriter.Close();

        return fileInfo;
    }

    /// <summary>
    /// Saves the file, overwriting if destination file exists.
    /// </summary>
    /// <param name="completeFilePath">The complete file path.</param>
    /// <param name="contents">The file contents in the form of byte array.</param>
    /// <returns>The FileInfo of the saved file.</returns>
    public static  FileInfo  SaveFile ( string completeFilePath, byte[] contents )
    {
        FileInfo  fileInfo = new FileInfo ( completeFilePath );

        // If file already exist, overwrite it.
        if ( fileInfo.Exists )
        {
            fileInfo.Delete();
        }

        FileStream  fs = fileInfo.Create();
        BinaryWriter  binWriter = new BinaryWriter ( fs );
        // BinaryWriter writes byte arrays straight through to the stream, so closing fs below is
        // enough to finish the file.
        binWriter.Write ( contents, 0, contents.Length );

        // Close file.
        fs.Close();

        return fileInfo;
    }

    /// <summary>
    /// Loads the file content.
    /// </summary>
    /// <param name="filePath">File path including the file name.</param>
    /// <param name="returnedData">out parameter for the loaded file content.</param>
    public static  void  LoadFile ( string filePath, out string returnedData )
    {
        // Read all file as a string.
        StreamReader  reader = new StreamReader ( filePath, Encoding.UTF8 );
        returnedData = reader.ReadToEnd();

        // Close file.
        reader.Close();
    }

    /// <summary>
    /// Loads the file content.
    /// </summary>
    /// <param name="filePath">File path including the file name.</param>
    /// <param name="returnedData">The out parameter contains the file content.</param>
    public static  void  LoadFile ( string filePath, out byte[] returnedData )
    {
        FileInfo  fileInfo = new FileInfo ( filePath );
        FileStream  fs = fileInfo.OpenRead();

        // Read all file as bytes.
        returnedData = new byte[ (int) fs.Length ];
        // The length is cast to int, so this overload only handles files whose size fits in an
        // int.
        fs.Read ( returnedData, 0, (int) fs.Length );

        // Close file.
        fs.Close();
    }

}
}
