/*
 * Checks, creates and ages out files on disk. CreateCacheFile puts a folder name under the user's
 * roaming application-data folder and passes the result to Create, which makes an empty file.
 * IsFirstFileNewer compares the last write times of two files. DeleteFiles clears old files from
 * one folder, using a directory service it gets from DmsServiceProvider. The class keeps no state.
 * Failures become false or empty results, unless DmsExceptionHelper.IsSystemException flags them,
 * in which case they are rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;

namespace Torderel.PeldeRel.Shared.Base
{
	[Torderel.PeldeRel.Shared.Interfaces.DmsService(typeof (Torderel.PeldeRel.Shared.Interfaces.IFileServicesProvider))]
	public sealed class FileServicesProvider : Torderel.PeldeRel.Shared.Interfaces.IFileServicesProvider
	{
	  #region IDmsFileServices Implementation

	  public bool Exists( string filename )
	  {
	    bool isExisting = false;
	    if ( !string.IsNullOrEmpty( filename ) )
	    {
	      isExisting = File.Exists( filename );
	    }

	    return isExisting;
	  }

	  public string Create( string fileName, string directoryName )
	  {
	    var newFilePath = string.Empty;
	    // If either argument or either derived part is null or empty, the result is an empty
	    // string and no file is made.
	    if ( !string.IsNullOrEmpty( fileName ) && !string.IsNullOrEmpty( directoryName ) )
	    {
	      // Only the name part is kept, so C:\in\a.txt becomes a.txt.
	      var newFileName = Path.GetFileName( fileName );
	      var cacheFilePath = directoryName;
	      if ( !string.IsNullOrEmpty( newFileName ) && !string.IsNullOrEmpty( cacheFilePath ) )
	      {
	        var fullCacheFilePath = Path.Combine( cacheFilePath, newFileName );
	        // File.Create truncates an existing file to zero bytes, and disposing the returned
	        // stream at once stops the file from staying open.
	        File.Create( fullCacheFilePath ).Dispose();
	        newFilePath = fullCacheFilePath;
	      }
	    }

	    return newFilePath;
	  }

	  public bool IsFirstFileNewer( string firstFilePath, string secondFilePath )
	  {
	    // The result stays false for equal times, missing rights or a non-system error. A missing
	    // file, or a null or empty path, throws FileNotFoundException instead.
	    var result = false;

	    // Check existence of the given files
	    if ( !this.Exists( firstFilePath ) )
	      throw new FileNotFoundException( "File NOT found on disk!", firstFilePath );
	    if ( !this.Exists( secondFilePath ) )
	      throw new FileNotFoundException( "File NOT found on disk!", secondFilePath );

	    try
	    {
	      // Compare last modification date of both files
	      var currentCacheFileInfo = new FileInfo( firstFilePath );
	      var serverCacheFileInfo = new FileInfo( secondFilePath );
	      if ( currentCacheFileInfo.LastWriteTime > serverCacheFileInfo.LastWriteTime )
	      {
	        result = true;
	      }
	    }
	    catch ( UnauthorizedAccessException )
	    {
	      // wird geworfen, falls der Benutzer das Recht auf die Datei fehlt
	      // Recherche z.B. im Autodesk/Inventor/Ablageordner -> keine Rechte
	    }
	    catch ( Exception ex )
	    {
	      if ( Torderel.PeldeRel.Shared.Interfaces.DmsExceptionHelper.IsSystemException( ex ) )
	      {
	        throw;
	      }
	    }

	    return result;
	  }

	  public string CreateCacheFile( string fileName, string cacheFolder )
	  {
	    var cacheFile = string.Empty;
	    if ( !string.IsNullOrEmpty( fileName ) && !string.IsNullOrEmpty( cacheFolder ) )
	    {
	      // Get the CacheFolder from UserProfile
	      var clientCacheFilePath = Path.Combine(
	              Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ),
	              cacheFolder );

	      // Prepare the cache file
	      cacheFile = this.Create( fileName, clientCacheFilePath );
	    }

	    return cacheFile;
	  }

	  public bool DeleteFiles( string path, int fileAgeInDays )
	  {
	    var succeeded = false;
	    // Without a registered directory service, the method returns false and deletes nothing.
	    var dirService = Torderel.PeldeRel.Shared.Interfaces.DmsServiceProvider.GetService<Torderel.PeldeRel.Shared.Interfaces.IDirectoryServicesProvider>();
	    if ( dirService != null )
	    {
	      if ( !dirService.Exists( path ) )
	      {
	        throw new DirectoryNotFoundException( string.Format( "Dir NOT found on disk: {0}", path ) );
	      }

	      try
	      {
	        var dirInfo = new DirectoryInfo( path );
	        // Only files directly in path are listed. The names are collected before any delete,
	        // so the folder does not change while it is being enumerated.
	        IList<string> files = dirInfo.EnumerateFiles().Select( fileInfo => fileInfo.FullName ).ToList();

	        if ( files.Count == 0 )
	        {
	          return true;
	        }

	        foreach ( var file in files )
	        {
	          var fileInfo = new FileInfo( file );
	          // A file is deleted when its UTC creation time plus fileAgeInDays is earlier than
	          // now. With 7, a file created 10 days ago is deleted and one created 3 days ago is
	          // kept; with 0, every file created before this moment is deleted.
	          if ( fileInfo.CreationTimeUtc.AddDays( fileAgeInDays ) < DateTime.UtcNow )
	          {
	            File.Delete( file );
	          }
	        }

	        succeeded = true;
	      }
	      catch ( Exception ex )
	      {
	        // A non-system error ends the loop with false, and files deleted before it stay
	        // deleted.
	        if ( Torderel.PeldeRel.Shared.Interfaces.DmsExceptionHelper.IsSystemException( ex ) )
	        {
	          throw;
	        }
	      }
	    }

	    return succeeded;
	  }

	  #endregion
	}
}
