using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Text;
using ArtDataSet;
using ArtGeometry;

namespace ArtManagedLibrary
{
    /// <summary>
    /// Parse a CNC file and Save it in a ArtDataBase object.
    /// 
    /// 
    /// ParseCNCInput class has public datamember to input two events 
    /// that are used as call back.
    /// BackgroundWorker_RunWorkerCompleted()
    /// progressChanged()
    /// 
    /// Suppling this events to the class enables a easy implemntation
    /// of a progress bar.
    /// </summary>
    public class CNCParser
    {
        private const double PI = 3.141592653589793;
        private const double HALFPI = 1.5707963267948966;
        private const double PI_AND_HALFPI = 4.71238898038469;
        private const double TWOPI = 6.283185307179586;

        /// <summary>
        /// Subscribed to the worker inside ParseCNCInput. Changing this field afterwards has no
        /// effect on a parse that is already running.
        /// </summary>
        public ProgressChangedEventHandler progressChanged;
        public RunWorkerCompletedEventHandler runWorkerCompleted;

        private BackgroundWorker backgroundWorker;

        private int highestPercentageReached; //varible used to report progress

        private ArtTSDataBase m_pdataSet; //reference to database containing all geometry

        #region Constructor/Destructor

        /// <summary>
        /// The data set is kept by reference and every contour is added to it from the worker
        /// thread.
        /// </summary>
        public CNCParser(ArtTSDataBase dataSet)
        {
            m_pdataSet = dataSet;

            this.backgroundWorker = null;
            this.runWorkerCompleted = null;
            this.progressChanged = null;
            this.highestPercentageReached = 0;
        }

        #endregion
        //------------------------------------------------------
        // This is the main function to parse a cnc file
        // In order for the user to implement a progress bar
        // this funcion spawns a thread to make the parsing of the cnc file
        // 
        // ======== Program Flow ==========================
        // 1. User calls this funciotn with a parameter cncFileNmae
        // 2. Runs the BackgroundWorker_DoWork() that spawns a seperate thread
        // 3. Control returns to user imediatly
        //
        //------------------------------------------------------
        /// <summary>
        ///  Function that interprets the CNC and calculates the coordinates
        ///  based on Conversational programing
        /// </summary>
        /// <param name="cncFileName">Name of the CNC file</param>
        /// <returns> Return true if the operation was successfull</returns>
        public bool ParseCNCInput(string cncFileName)
        {
            //this statement checks to see if the file is valid, 
            //but throws a non-fatal exception if it isn't
            StreamReader myStream = null;
            try
            {
                // Opening the file only checks that it is readable. The stream is closed right
                // away and the worker opens the file again. Only IOException is caught here; other
                // exceptions, such as access denied, reach the caller.
                myStream = new StreamReader(cncFileName, Encoding.ASCII);
            }
            catch (System.IO.IOException ex)  
            {
                MessageBox.Show(ex.Message, "ToolShop");
                return false;
            }
            if (myStream != null)
            {
                myStream.Close();
            }
            if (this.backgroundWorker == null)
            {
                this.backgroundWorker = new BackgroundWorker();
            }
            if (this.backgroundWorker != null)
            {
                // The worker is reused across calls; each handler is removed before it is
                // subscribed again so that it runs once per parse.
                if (this.backgroundWorker.IsBusy)
                {
                    return false;
                }
                this.backgroundWorker.DoWork -= BackGroundWorker_DoWork;
                this.backgroundWorker.DoWork += BackGroundWorker_DoWork;
                //standard computer science call back method
                if (this.runWorkerCompleted != null)
                {
                    this.backgroundWorker.RunWorkerCompleted -= runWorkerCompleted;
                    this.backgroundWorker.RunWorkerCompleted += runWorkerCompleted;
                }
                //standard computer science call back method
                if (this.progressChanged != null)
                {
                    this.backgroundWorker.ProgressChanged -= progressChanged;
                    this.backgroundWorker.ProgressChanged += progressChanged;
                }

                // Reset so that a new parse reports progress again starting from 1%.
                this.highestPercentageReached = 0;

                this.backgroundWorker.WorkerReportsProgress = true;
                this.backgroundWorker.RunWorkerAsync(cncFileName);
            }

            // True only means the parse was started. The result of the parse arrives through
            // runWorkerCompleted, as e.Result.
            return true;
        }
        // Spawns a thread that calls the method to parse the cnc file
        // This thread is disconected from the method so that we can 
        // return back to the procedure that called ParseCNCInput.
        private void BackGroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. Any exception thrown by ReadCNCFile ends up in the
            // completed event's Error.
            string cncFileName = Convert.ToString(e.Argument);
            e.Result = ReadCNCFile(cncFileName);
        }

        //main code for parsing CNC
        //it checks each character individually, and keeps track of certain values and flags
        //each time it finds an operator it interprets the value following it and ignores extra spaces
        //when it comes to operators that affect position, it feeds the data to a curve drawing algorithm.
        //This means that it can draw arcs and not just lines.
        private bool ReadCNCFile(string cncFileName)
        {
            string theCode = null;
            string buffer = "";
            string myChar = null;    
            string theValue = null;
            StreamReader myStream;
            //theOper is the character currently being checked
            //theValue collects the numeric characters that follow an operator
            char theOper = '\0';
            double theGcode = 0;
            double theNumber = 0;
            double oldGCODE = 0;
            int parenCntr = 0;
            double oldX = 0;
            double oldY = 0;
            double oldZ = 0;
            double theX = 0;
            double theY = 0;
            double theZ = 0;
            double I = 0;
            double J = 0;
            
            double curGCODE = 0;

            // new variables for advanced CNC line format control
            bool relativePositioning = false;
            bool relativePositioningIandJ = false;
            bool metricsOn = false;

            // local variables for reading the cnc file
            System.IO.FileInfo theFileInfo = null;
            long size = 0;

            // A new parse starts the tool at the origin.
            this.SetCurrentXYZ(0, 0, 0);
            //check for cnc file.
            try
            {
                theFileInfo = new System.IO.FileInfo(cncFileName);
                //needed for buffer size
                size = theFileInfo.Length;

                // open the input stream
                myStream = new StreamReader(cncFileName);
            }
            catch (Exception ex)
            {
                // check for invalid cnc files
                if (!(ex is System.IO.IOException))
                {
                    // Non-IO exceptions are rethrown so the BackgroundWorker reports them. IO
                    // failures show a warning box instead and return false.
                    throw;
                }
                MessageBox.Show(ex.Message, "ToolShop", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }
            List<DSegment2D> segmentList = null;
            // grab all of the file
            char[] buf = new char[(int)size];
            myStream.ReadBlock(buf, 0, (int)size);
            //a reader is no longer needed once we have buf, since it's now in memory
            myStream.Close();

            IEnumerator cncFileEnumerator = buf.GetEnumerator();
            int temp2 = 0;
            int temp = 0;
            uint i = 0;//current character position of the file

            while (cncFileEnumerator.MoveNext()) //do once for each character in the file
            {
                i = i + 1;
                temp = Convert.ToInt32(cncFileEnumerator.Current);
                // if the next line is EOL or tab, then make up theCode string
                if ((temp != 13) && (temp != 10))
                {
                    theCode = null; //if the current character is not an EOL, then be sure that theCode is not true.
                    buffer = buffer + cncFileEnumerator.Current; //append current character to buffer
                    //the buffer stores characters from the beginning of the line to the end of the line
                    //then when the code gets to the end of the line it checks it and then makes it the
                    //buffer again when it gets to the next line
                }
                else
                {
                    if (theCode == null)
                    {
                        theCode = new string(buffer.ToCharArray());//append entire line to word if the first character in the line is not an EOL
                    }
                    buffer = ""; //make the input ready for the next line
                }

                // check for code in current line
                if (theCode != null)
                {
                    // start checking from the last to the first character...
                    //  Z-Y-X
                    for (temp2 = (theCode.Length - 1); temp2 >= 0; temp2--)
                    {
                        myChar = theCode.Substring(temp2, 1);
                        theOper = Convert.ToChar(myChar);
                        // Because the scan runs backwards, ')' is seen first and raises the
                        // counter, and '(' lowers it. Text inside parentheses is ignored while the
                        // counter is not zero.
                        if (theOper == '(')
                        {
                            parenCntr = parenCntr - 1;
                        }
                        if (theOper == ')')
                        {
                            parenCntr = parenCntr + 1;
                        }

                        // if there's no comments...
                        if (parenCntr == 0)
                        {
                            // check for numerics and put them in theValue
                            if ((theOper > 42) && (theOper < 58))
                            {
                                theValue = myChar + theValue;
                            }
                            else
                            {
                                // if not a number, reset gcodes and evaluate function
                                //if it hits an operator, it handles that operator individually
                                //right now the only supported operators are G, X, Y, Z, I, and J
                                switch (theOper) //switch case to determine what to do with current item
                                {
                                    // G-Codes(Only 0-3 are used)
                                    // Also 90,90.1,91,91.1,70,71
                                    case 'G':
                                        theGcode = Convert.ToDouble(theValue, CultureInfo.InvariantCulture);
                                        // G0 to G3 set the motion mode. Codes 4 and above only
                                        // toggle the unit flag or the relative flags and keep the
                                        // current motion.
                                        if (theGcode < 4)
                                        {
                                            curGCODE = theGcode;
                                        }
                                        else if (theGcode == 70)
                                        {
                                            metricsOn = true;
                                        }
                                        else if (theGcode == 71)
                                        {
                                            metricsOn = false;
                                        }
                                        else if (theGcode == 90)
                                        {
                                            relativePositioning = false;
                                        }
                                        else if (theGcode == 90.1)
                                        {
                                            relativePositioningIandJ = false;
                                        }
                                        else if (theGcode == 91)
                                        {
                                            relativePositioning = true;
                                        }
                                        else if (theGcode == 91.1)
                                        {
                                            relativePositioningIandJ = true;
                                        }
                                        break;
                                    case 'X':
                                        theNumber = Convert.ToDouble(theValue, CultureInfo.InvariantCulture);
                                        if (metricsOn)
                                        {
                                            // Inches are turned into millimetres before the
                                            // coordinate is taken.
                                            theNumber = theNumber * 25.4;
                                        }
                                        if (relativePositioning)
                                        {
                                            theX = theX + theNumber;
                                        }
                                        else
                                        {
                                            theX = theNumber;
                                        }
                                        break;
                                    case 'Y':
                                        theNumber = Convert.ToDouble(theValue, CultureInfo.InvariantCulture);
                                        if (metricsOn)
                                        {
                                            theNumber = theNumber * 25.4;
                                        }
                                        if (relativePositioning)
                                        {
                                            theY = theY + theNumber;
                                        }
                                        else
                                        {
                                            theY = theNumber;
                                        }
                                        break;
                                    case 'Z':
                                        theNumber = Convert.ToDouble(theValue, CultureInfo.InvariantCulture);
                                        if (metricsOn)
                                        {
                                            theNumber = theNumber * 25.4;
                                        }
                                        if (relativePositioning)
                                        {
                                            theZ = theZ + theNumber;
                                        }
                                        else
                                        {
                                            theZ = theNumber;
                                        }
                                        break;

                                    // IJ Information
                                    case 'I':
                                        //will always do this in the order I, J even if you change the file so that they're reversed,
                                        //so make sure that you always use I, J format when editing ArtCAM CNC files
                                        theNumber = Convert.ToDouble(theValue, CultureInfo.InvariantCulture);
                                        if (metricsOn)
                                        {
                                            theNumber = theNumber * 25.4;
                                        }
                                        if (relativePositioningIandJ)
                                        {
                                            I = theX + theNumber;
                                        }
                                        else
                                        {
                                            I = theNumber;
                                        }
                                        break;
                                    case 'J':
                                        theNumber = Convert.ToDouble(theValue, CultureInfo.InvariantCulture);
                                        if (metricsOn)
                                        {
                                            theNumber = theNumber * 25.4;
                                        }
                                        if (relativePositioningIandJ)
                                        {
                                            J = theY + theNumber;
                                        }
                                        else
                                        {
                                            J = theNumber;
                                        }
                                        break;
                                       
                                    case 'H':
                                        break;                            
                                }
                                //clear out theValue so it's ready for the next operator
                                theValue = "";
                            }
                        }
                    }
                    //then check through each coordinate to see if any of them are different from the old coordinates
                    //if so, it means that a move is going to happen, so it's possible to start a new contour
                    if (theX != oldX || theY != oldY || theZ != oldZ)
                    {
                        //going from a cutting move back to a rapid move ends the current segment list,
                        //so it is saved to the data set as a contour
                        if (oldGCODE > 0 && curGCODE == 0 && segmentList != null && segmentList.Count > 0)
                        {
                            OpenContour tempContour = new OpenContour(segmentList);
                            m_pdataSet.Add(tempContour);
                            segmentList = null;
                        }
                        //going from a rapid move to a cutting move starts a new segment list
                        if (oldGCODE == 0 && curGCODE > 0)
                        {
                            segmentList = new List<DSegment2D>();
                            XMax = theX;
                            XMin = theX;
                            YMax = theY;
                            YMin = theY;
                            ZMax = theZ;
                            ZMin = theZ;
                        }
                        //calculate the segment based on the new coordinates
                        if (curGCODE == 0)
                        {
                            // A rapid move updates the current position and records no geometry.
                            this.SetCurrentXYZ(theX, theY, theZ);
                        }
                        else if (curGCODE == 1)
                        {
                            segmentList.Add(new DLine3D(this.GetCurrentX(), this.GetCurrentY(), this.GetCurrentZ(),
                                                         theX, theY, theZ));
                            this.SetCurrentXYZ(theX, theY, theZ);
                        }
                        else if (curGCODE == 2)
                        {
                            // G2 and G3 both draw an arc from the previous XY to the new XY around
                            // (I, J). Z is taken only as the end height.
                            ARCmove(curGCODE, theX, theY, theZ, oldX, oldY, I, J, segmentList);
                        }
                        else if (curGCODE == 3)
                        {
                            ARCmove(curGCODE, theX, theY, theZ, oldX, oldY, I, J, segmentList);
                        }

                        //save the current coordinates to the old ones for to use next time
                        oldX = theX;
                        oldY = theY;
                        oldZ = theZ;
                        //save the gcode
                        oldGCODE = curGCODE;
                    }
                    theCode = null;
                }
                // Format of String cncFileName is modified here to show percentage completion.
                int percentageProgress = (int)(((double)i / size) * 100);

                //simple optimization to prevent ReportProgress from being called if not required.
                // Invokes a call to progressChanged event of BackgroundWorker
                if (percentageProgress > this.highestPercentageReached)
                {
                    this.highestPercentageReached = percentageProgress;
                    this.backgroundWorker.ReportProgress(percentageProgress);
                }
            }
            
            // A file that ends in cutting mode still saves the run that is open.
            if (oldGCODE > 0 && segmentList != null && segmentList.Count > 0)
            {
                OpenContour tempContour = new OpenContour(segmentList);
                m_pdataSet.Add(tempContour);
                segmentList = null;

            }
            return true;
        }

        //------ARCmove-------
        //Does calculations for Arc command based on a given set of data.
        private void ARCmove(double GCODE, double XPOS, double YPOS, double ZPOS, double OLDXPOS, double OLDYPOS,
            double IPOS, double JPOS, List<DSegment2D> currentSegmentList)
        {
            //set the direction of travel
            bool isItClockwise;
            if (GCODE == 2)
            {
                // G2 is stored as isItClockwise = false and G3 as true. The flag follows DArc3D's
                // own convention for that parameter.
                isItClockwise = false;
            }
            else if (GCODE == 3)
            {
                isItClockwise = true;
            }
            else
            {
                // Only the G codes 2 and 3 are valid here.
                throw new ArgumentException("GCODE");
            }
            //add the resulting curve to the segment list
            currentSegmentList.Add(new DArc3D(new DPoint2D(IPOS, JPOS), new DPoint2D(OLDXPOS, OLDYPOS),
                                                new DPoint2D(XPOS, YPOS), isItClockwise, ZPOS));
            //new values are the old ones
            this.SetCurrentXYZ(XPOS, YPOS, ZPOS);
        }

        private void SetCurrentXYZ(double X, double Y, double Z)
        {
            m_CurrentX = X;
            m_CurrentY = Y;
            m_CurrentZ = Z;
        }
        private double GetCurrentX() { return m_CurrentX; }
        private double GetCurrentY() { return m_CurrentY; }
        private double GetCurrentZ() { return m_CurrentZ; }
        private double m_CurrentX, m_CurrentY, m_CurrentZ;

        private double XMin;
        private double XMax;
        private double YMin;
        private double YMax;
        private double ZMin;
        private double ZMax;
    }
}
