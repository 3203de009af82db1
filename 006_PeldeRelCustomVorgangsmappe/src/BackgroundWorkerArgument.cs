/*
 * Everything one background-worker call needs: the action, its source file or files, the target,
 * an optional password and bookmark tree, or for printing the opened document and print settings.
 */
using PeldeRel.ConvertService;
using PeldeRel.ConvertService.PublicInterface;

namespace PeldeRel.Custom.Vorgangsmappe
{
	/// <summary>
	/// Holds the inputs of one background-worker call, and the constructor that is chosen decides
	/// which members are filled while the rest stay null. Single-file actions use SourcePath,
	/// merges use SourcePathArray with optional bookmarks, and printing uses Printer and PrintData.
	/// </summary>
	public class BackgroundWorkerArgument
	{
		public BackgroundWorkerAction Action { get; private set; }
		public string SourcePath { get; private set; }
		public string[] SourcePathArray { get; private set; }
		public string DestinationPath { get; private set; }
		public string Password { get; private set; }
		public PdfBookmark PdfBookmarks { get; private set; }
		/// <summary>
		/// No constructor sets this, so it keeps its default until a caller assigns it; it is the
		/// only member with a public setter.
		/// </summary>
		public ConvertFormat ConvertFormat { get; set; }
		public object Printer { get; private set; }
		public object PrintData { get; private set; }

		public BackgroundWorkerArgument(BackgroundWorkerAction action, string sourcePath, string destinationPath, string password)
		{
			Action = action;
			SourcePath = sourcePath;
			DestinationPath = destinationPath;
			Password = password;
		}

		/// <summary>
		/// Chains to the bookmark constructor with null bookmarks, so a merge without bookmarks
		/// gets the same fields set.
		/// </summary>
		public BackgroundWorkerArgument(BackgroundWorkerAction action, string[] sourcePathArray, string destinationPath, string password)
			: this(action, sourcePathArray, null, destinationPath, password)
		{
		}

		public BackgroundWorkerArgument(BackgroundWorkerAction action, string[] sourcePathArray, PdfBookmark pdfBookmarks, string destinationPath, string password)
		{
			Action = action;
			SourcePathArray = sourcePathArray;
			PdfBookmarks = pdfBookmarks;
			DestinationPath = destinationPath;
			Password = password;
		}

		/// <summary>
		/// A print argument carries no paths or password, so those members stay null.
		/// </summary>
		public BackgroundWorkerArgument(BackgroundWorkerAction action, object printer, object printData)
		{
			Action = action;
			Printer = printer;
			PrintData = printData;
		}
	}
}
