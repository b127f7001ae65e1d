using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace SWD_GUI
{
    /// <summary>
    /// Rectangle tagged with a type; equality and hashing use type and the four coordinates only,
    /// never Text, FieldName, Index or the numeric flag.
    /// </summary>
    class BasicMetaDataObject : EqualityComparer<BasicMetaDataObject>, IEquatable<BasicMetaDataObject>
    {
        int Xmin, Ymin,
            Xmax, Ymax; // Coards are relative to the image

        int Index;


        //following are static public filled to be accessed from Predicate methods
        static int XminPrd, YminPrd,
                   XmaxPrd, YmaxPrd; // accessed by Predcates

        static MetaDataType TypePrd;

        public BasicMetaDataObject()
        {
            // -1 marks an unset index and unset coordinates.
            Index = Xmin = Ymin = Xmax = Ymax = -1;
            // Constructing a default object also resets the shared predicate query, including
            // TypePrd below.
            YmaxPrd = XmaxPrd = YminPrd = XminPrd = -1;
            Text = null;
            FieldName = null;
            Type = MetaDataType.UnKnown;
            TypePrd = MetaDataType.UnKnown;
            isTxtNumeric = false;
        }


       
        bool isTxtNumeric;
        public bool GetIsNumeric()
        {
            return isTxtNumeric;
        }
        public void SetIsNumeric(bool inIsNumeric)
        {
            isTxtNumeric = inIsNumeric;
        }
        public void SetPredicateType(MetaDataType inType)
        {
            // This writes the shared predicate type, not this object's Type; SetDataType changes
            // the object's own type.
            TypePrd = inType;
        }
         /// <summary>
        /// The following set of methods are used to evaluate whether a Pridcat is true for an object
        /// </summary>
        static public void setPredicateParams(int xMin, int yMin, int xMax, int yMax, MetaDataType Type)
        {
            XminPrd = xMin;
            YminPrd = yMin;
            XmaxPrd = xMax;
            YmaxPrd = yMax;
            TypePrd = Type;
        }
        static public void setPredicateParams(int x1, int y1, MetaDataType Type)
        {
            // A single point becomes a zero-size rectangle, so containment and overlap tests
            // reduce to point-in-rectangle tests.
            setPredicateParams(x1, y1, x1, y1, Type);
        }

        static public bool OverLappedPredicate(BasicMetaDataObject Elm)
        {
            // UnKnown as the query type matches elements of any type.
            if (((TypePrd == MetaDataType.UnKnown) || (TypePrd == Elm.Type)))
            {
                // Only the query's top-left and bottom-right corners are tested against Elm, with
                // inclusive bounds; a query that crosses Elm without either of those corners
                // inside returns false.
                if ((XminPrd >= Elm.Xmin && XminPrd <= Elm.Xmax &&
                     YminPrd >= Elm.Ymin && YminPrd <= Elm.Ymax)
                    ||
                    (XmaxPrd >= Elm.Xmin && XmaxPrd <= Elm.Xmax &&
                     YmaxPrd >= Elm.Ymin && YmaxPrd <= Elm.Ymax)
                    )
                {
                    return true;
                }
            }
            return false;
        }
       
        /// <summary>
        /// Returns true when the query rectangle is illegal against Elm. All the intersection cases
        /// apply whatever the types; only full nesting needs a matching type.
        /// </summary>
        static public bool IsIllegalAreaMarkPlacePredicate(BasicMetaDataObject Elm)
        {
            // This function checks whether a given beginning and end rectangle (in the method access credentials) 
            // is legal, i.e, it doesn't trivially intersect with any other preexisting rectangular object (not only
            // table), the given type(determening params : types that a possibility to have same cor but different types:(
            //text and table are the most significent to mention
            // in order to prevent empty markers’ placement and ultimately empty markers.

            if (Elm.Xmin <= XmaxPrd && XmaxPrd <= Elm.Xmax && Elm.Ymin <= YmaxPrd && YmaxPrd <= Elm.Ymax)
            {
                if (XminPrd < Elm.Xmin || YminPrd < Elm.Ymin)
                { //2
                    return true;
                }

            }
            if (Elm.Xmin <= XminPrd && XminPrd <= Elm.Xmax && Elm.Ymin <= YmaxPrd && YmaxPrd <= Elm.Ymax)
            {
                if (Elm.Xmax <XmaxPrd || YminPrd < Elm.Ymin)
                { //1
                    return true;
                }
            }
            if (Elm.Xmin <= XminPrd && XminPrd <= Elm.Xmax && Elm.Ymin <= YminPrd && YminPrd <= Elm.Ymax)
            {
                if (Elm.Xmax<XmaxPrd || Elm.Ymax<YmaxPrd)
                { //3
                    return true;
                }

            }
            if (Elm.Xmin <= XmaxPrd && XmaxPrd <= Elm.Xmax && Elm.Ymin <= YminPrd && YminPrd <= Elm.Ymax)
            {
                if (XminPrd < Elm.Xmin || Elm.Ymax < YmaxPrd)
                { //4
                    return true;
                }
            }

            // case of horizontal
            if (XminPrd <= Elm.Xmin && Elm.Xmax <= XmaxPrd)
            {

                // Query spans Elm's full width and covers only Elm's top or bottom band, e.g.
                // query (0,0)-(10,5) against Elm (2,3)-(8,9).
                if (YminPrd <= Elm.Ymin && Elm.Ymin <= YmaxPrd && YmaxPrd < Elm.Ymax)
                    return true;
                if (YminPrd <= Elm.Ymax && Elm.Ymax <= YmaxPrd && Elm.Ymin < YminPrd)
                    return true;

            }

            // case of vertical
            if (YminPrd <= Elm.Ymin && Elm.Ymax <= YmaxPrd)
            {

                // Query spans Elm's full height and covers only its left or right band.
                if (XminPrd <= Elm.Xmin && Elm.Xmin <= XmaxPrd && XmaxPrd < Elm.Xmax)
                    return true;
                if (XminPrd <= Elm.Xmax && Elm.Xmax <= XmaxPrd && Elm.Xmin < XminPrd)
                    return true;
            }
            // Now here is handling the issue of Identity

            if (TypePrd == Elm.Type)
            {

                // if the requested rectangle is contains or is contained
                // then reject - this act prevents mapping of relay by multiple tables
            if (((Elm.Xmin <= XminPrd) && (XmaxPrd <= Elm.Xmax) && (Elm.Ymin <= YminPrd) && (YmaxPrd <= Elm.Ymax)) ||
                    ((XminPrd <= Elm.Xmin) && (Elm.Xmax <= XmaxPrd) && (YminPrd <= Elm.Ymin) && (Elm.Ymax <= YmaxPrd)))
                    return true; 
            }
            
            // Disjoint rectangles, or nested ones of different types, are legal.
            return false;
        }
          
        // See Duplicates problem that ThisContained but doesn't insert since any other rect in the list contained,
        // even if something else should be placed in between( the containing rect) and This
        static public bool ContainedPredicate(BasicMetaDataObject Elm)
        {
            // Inclusive bounds: a query equal to Elm counts as contained. Type is not compared.
            if (XminPrd >= Elm.Xmin && YminPrd >= Elm.Ymin &&
                XmaxPrd <= Elm.Xmax && YmaxPrd <= Elm.Ymax)
            {
                return true;
            }
            return false;
        }

        static public bool ExactMarkPredicate(BasicMetaDataObject Elm)
        {
            // Unlike ContainedPredicate, this also requires the same type.
            if (XminPrd == Elm.Xmin && YminPrd == Elm.Ymin &&
                XmaxPrd == Elm.Xmax && YmaxPrd == Elm.Ymax &&
                TypePrd == Elm.Type)
            {
                return true;
            }
            return false;
        }
        // End Of PredicateSection
        public bool Equals(BasicMetaDataObject other)
        {
            if (Type == other.Type && Xmin == other.Xmin && Ymin == other.Ymin && Xmax == other.Xmax && Ymax == other.Ymax)
                return true;

            return false;
        }
        public override int GetHashCode(BasicMetaDataObject Elm)
        {
            // XOR of the coordinates ignores Type and order, so (1,2,3,4) and (2,1,4,3) collide;
            // this only weakens hashing, since Equals still separates them.
            return (Elm.Xmin ^ Elm.Ymin ^ Elm.Xmax ^ Elm.Ymax).GetHashCode();
        }
        public override bool Equals(BasicMetaDataObject Left, BasicMetaDataObject Right)
        {
            if (Left.Type == Right.Type && Left.Xmin == Right.Xmin && Left.Ymin == Right.Ymin && Left.Xmax == Right.Xmax && Left.Ymax == Right.Ymax)
                return true;

            return false;
        }
        public BasicMetaDataObject(int Xmin, int Ymin, int Xmax, int Ymax, string Text, MetaDataType Type)
        {
            this.Xmin = Xmin;
            this.Ymin = Ymin;
            this.Xmax = Xmax;
            this.Ymax = Ymax;
            this.Text = Text;
            this.Type = Type;
            Index = -1;
            FieldName = null;
        }
        public BasicMetaDataObject(int Xmin, int Ymin, int Xmax, int Ymax, string Text, string FieldName, MetaDataType Type)
        {
            this.Xmin = Xmin;
            this.Ymin = Ymin;
            this.Xmax = Xmax;
            this.Ymax = Ymax;
            this.Text = Text;
            this.FieldName = FieldName;
            this.Type = Type;
            Index = -1;
        }
        string FieldName;
        public string GetFieldName()
        {
            return FieldName;
        }
        public void SetFieldName(string newFieldName)
        {
            FieldName = newFieldName;
        }
        /// <summary>
        /// Copies the coordinates out through the ref arguments; the object is unchanged.
        /// </summary>
        public void GetCoards(ref int Xmin,ref int Ymin,ref int Xmax,ref int Ymax)
        {
            Xmin = this.Xmin;
            Ymin = this.Ymin;
            Xmax = this.Xmax;
            Ymax = this.Ymax;

        }
        public void SetCoards(int Xmin, int Ymin, int Xmax,int Ymax)
        {
            this.Xmin = Xmin;
            this.Ymin = Ymin;
            this.Xmax = Xmax;
            this.Ymax = Ymax;
        }
        string Text;
        public void SetText(string inText)
        {
            Text = inText;
        }
        public string GetText()
        {
            return Text;
        }

        public void SetIndex(int inIndex)
        {
            Index = inIndex;
        }
        public int GetIndex()
        {
            return Index;
        }
        MetaDataType Type;
        public MetaDataType GetDataType()
        {
            return Type;
        }

        public void SetDataType(MetaDataType type)
        {
            Type = type;
        }

    }
}
