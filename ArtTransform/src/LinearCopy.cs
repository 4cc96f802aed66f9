using System.Windows.Forms;

namespace ArtTransform {
    /// <summary>
    /// Holds either a button with its selected state or an X, Y, Z offset; each constructor fills
    /// one set and leaves the other at defaults.
    /// </summary>
    public class RefPoint
    {
        public System.Windows.Forms.Button refbutton; //button that will have selection image in the display box control
        public bool selected;   //flag to determine select state
        public double X; //X offset for the RefPt in Point ComboBox
        public double Y; //Y offset for the RefPt in Point ComboBox
        public double Z; //z offset for the RefPt in Point ComboBox

        //----------------------------------------------------------------------
        // use  this for the control panel of select, rotate, and move 
        //----------------------------------------------------------------------
        public RefPoint() //constructor 
        {
        }
        
        //constructor that takes 2 parameters
        public RefPoint( Button button, bool sel)
        {
          refbutton = button;
          selected = sel;
        }

        //this is an overload constructor to adjust x, y, z values for the characteristic point in the combo box
        public RefPoint( double x, double y, double z)
        {
          X = x;
          Y = y;
          Z = z;
        }
    }

    /// <summary>
    /// Adds a copy count to a reference point's X, Y, Z offset.
    /// </summary>
    public class LinearCopy: RefPoint
    {
      public double Quantity;  //used for the number of copies to make

      public LinearCopy() :base()
      {
      }
      
      //this is an overload constructor to add a parameter for count

      public LinearCopy( double XO, double YO, double ZO, double quantity)
      {
        X = XO;
        Y = YO;
        Z = ZO;
        Quantity = quantity;
      }
    }
    


}
