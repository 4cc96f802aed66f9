/*
 * Loads a dataset file on a BackgroundWorker so the calling thread is not blocked, and hands the
 * outcome back through the worker's completion event. ParseATSInput packs the file name and import
 * flag into an ATSParserParam. DoWork unpacks it, passes the file name to the dataset's Load, and
 * returns a new ATSParserParam whose Result tells whether loading succeeded. Load errors of a few
 * known kinds are shown in a message box on the main window and become a false Result; any other
 * exception is rethrown to the worker. The file also holds an exception for tool parameters and a
 * pair of export file name and mode.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;

using ArtDataSet;
using DataTools;

using SettingsData;

namespace ArtManagedLibrary
{

    /// <summary>
    /// Read-only carrier between ParseATSInput, DoWork and the completion handler; Result stays
    /// false unless the three-argument constructor is used.
    /// </summary>
    public class ATSParserParam {
	public ATSParserParam( string file, bool import )
	{
	    if ( file == null ) 
	    {
		throw new ArgumentNullException( "file" );
	    }
	    fileName = file;
	    importJob = import;
	}
	public ATSParserParam( string file, bool import, bool result )
	{
	    if ( file == null ) 
	    {
		throw new ArgumentNullException( "file" );
	    }
	    fileName = file;
	    importJob = import;
	    retValue = result;
	}

	private string fileName = "";
	public string FileName
	{
	    get { return fileName; }
	}

	private bool importJob;
	public bool ImportJob
	{
	    get { return importJob; }
	}

	private bool retValue;
	public bool Result
	{
	    get { return retValue; }
	}
    }

    public class ATSParser {

	/// <summary>
	/// The host assigns these before calling ParseATSInput; each is attached to the worker only if
	/// it is non-null at the time of the call.
	/// </summary>
	public ProgressChangedEventHandler progressChanged;
	public RunWorkerCompletedEventHandler runWorkerCompleted;

	private BackgroundWorker backgroundWorker;

	/// <summary>The worker of the load in progress (null before the first), for the host to cancel.</summary>
	public BackgroundWorker BackgroundWorker { get { return backgroundWorker; } }
	/// <summary>
	/// Reset to 0 for each load, then set to 75 and 100 in DoWork.
	/// </summary>
	private int highestPercentageReached;
	private ArtTSDataBase m_pdataSet;

	// Constructors
	public ATSParser( ArtTSDataBase dataSet ) {
	    m_pdataSet = dataSet;
	    backgroundWorker = null;
	    runWorkerCompleted = null;
	    progressChanged = null;
	    highestPercentageReached = 0;
	}

	/// <summary>
	/// Given an Input file name reads the file interprets it and populated the internal
	/// structured Dataset elements
	/// </summary>
	/// <param name="atsFileName"></param>
	public void ParseATSInput( string atsFileName, bool importJob )
	{
	    if ( atsFileName == null ) 
	    {
		throw new ArgumentNullException( "atsFileName" );
	    }
	    // The worker is created once and reused, so DoWork and the callbacks are removed before
	    // being added again on every call. A second call while a load is still running makes
	    // RunWorkerAsync throw.
	    if ( this.backgroundWorker == null )
	    {
		this.backgroundWorker = new BackgroundWorker();
	    }
    
	    if ( this.backgroundWorker != null )
	    {
		this.backgroundWorker.DoWork -= new DoWorkEventHandler( BackGroundWorker_DoWork );
		this.backgroundWorker.DoWork += new DoWorkEventHandler( BackGroundWorker_DoWork );
		if ( this.runWorkerCompleted != null )
		{
		    this.backgroundWorker.RunWorkerCompleted -= runWorkerCompleted;
		    this.backgroundWorker.RunWorkerCompleted += runWorkerCompleted;
		}
		if ( this.progressChanged != null )
		{
		    this.backgroundWorker.ProgressChanged -= this.progressChanged;
		    this.backgroundWorker.ProgressChanged += this.progressChanged;
		}

		this.highestPercentageReached = 0;

		// ReportProgress in DoWork throws InvalidOperationException unless this is true.
		this.backgroundWorker.WorkerReportsProgress = true;
		this.backgroundWorker.RunWorkerAsync( new ATSParserParam( atsFileName, importJob ) );
	    }
	}

	/// <summary>
	/// Loads the file into the dataset on the background thread and reports progress.
	/// </summary>
	private void BackGroundWorker_DoWork( object sender, DoWorkEventArgs e ) 
	{
	    // The argument is the ATSParserParam built in ParseATSInput.
	    ATSParserParam param = ( ATSParserParam )e.Argument;
	    bool retValue = true;

	    try
	    {
		// Progress is not measured: 75 is reported before Load and 100 after, so a host sees
		// exactly two steps.
		this.highestPercentageReached = 75;
		this.backgroundWorker.ReportProgress( this.highestPercentageReached );

		m_pdataSet.Load( param.FileName );

		this.highestPercentageReached = 100;
		this.backgroundWorker.ReportProgress( this.highestPercentageReached );
    
		Application.DoEvents();
	    }
		  catch ( Exception err )
		  {
		      // Only these types and their subclasses become a false Result. Anything else is
		      // rethrown, and the BackgroundWorker passes it to RunWorkerCompleted as e.Error;
		      // reading e.Result there then throws.
		      if ( ( err is SerializationException ) ||
			  ( err is IOException ) ||
			  ( err is InvalidOperationException ) ||
			  ( err is XmlException ) )
		      {
		    string msg = "";
		    string errMsg = Environment.NewLine + err.Message;
		    // FileLoadException derives from IOException, so it has already passed the filter
		    // above. It and SerializationException add a note naming the executing assembly's
		    // version.
		    if ( ( err is FileLoadException ) ||
			 ( err is SerializationException ) )
		    {
			msg = "The file is not compatible with ToolShop version "
			    + Assembly.GetExecutingAssembly().GetName().Version.ToString();
		    }
		    // DoWork runs off the UI thread, so the box is shown through Invoke on the main
		    // window. This worker blocks until the user closes it.
		    Globals.MdiParent.Invoke( (ThreadStart) delegate
				{
		    MessageBox.Show( Globals.MdiParent, "Cannot open file: \'"
				     + param.FileName  + "\'. (" + err.GetType().Name + ")"
				     + errMsg
				     + System.Environment.NewLine
				     + System.Environment.NewLine
				     + msg,
				     "ToolShop", MessageBoxButtons.OK, 
				     MessageBoxIcon.Hand );
			});
		    retValue = false;
		      }
		      else
			  throw;
		  }

		  // A fresh object carries the file name, the import flag and the outcome together to the
		  // completion handler.
		  e.Result = new ATSParserParam( param.FileName, param.ImportJob, retValue );
	}

    }

    public class InvalidParameterException : System.ApplicationException
    {
	private string toolParameterName;
	public string ToolParameterName
	{
	    get { return toolParameterName; }
	}

	private System.Type desiredType;
	private System.Type DesiredType
	{
	    get { return desiredType; }
	}

	public InvalidParameterException()
	{
	}

	/// <summary>
	/// For a missing parameter: ToolParameterName is set, and desiredType stays null.
	/// </summary>
	public InvalidParameterException( string missingParameterName )
	    : base ( "Tool does not contain parameter: " + missingParameterName )
	{
	    this.toolParameterName = missingParameterName;
	}

	/// <summary>
	/// desiredType must be non-null, because its Name is read while the message is built.
	/// </summary>
	public InvalidParameterException( string parameterName, Type desiredType )
	    : base ( "Tool Parameter: " + parameterName + " cannot be converted to type: " + desiredType.Name )
	{
	    this.toolParameterName = parameterName;
	    this.desiredType = desiredType;
	}
    }
    
    /// <summary>
    /// Pairs an export file name with its mode; unlike ATSParserParam, it does not reject a null
    /// file name.
    /// </summary>
    internal class ExportParameters {
	public ExportParameters( string file, ExportModeEnum mode ){
	    fileName = file;
	    exportMode = mode;
	}
	private string fileName;
	public string FileName
	{
	    get { return fileName; }
	}
	private ExportModeEnum exportMode;
	public ExportModeEnum ExportMode
	{
	    get { return exportMode; }
	}
    }
}
