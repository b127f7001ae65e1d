using System.Collections.Generic;
using System.Xml; //for xml metadat import & export

namespace SWD_GUI
{
    // This class organizes the MetaData elementss
    // There are Triggers and Data fields
    // this class is a part of the main setation container

    /// <summary>
    /// The Meta Data container
    /// holds the updated objects to Export
    /// There are Trigers, ID fields (DataFields, Doc Ids, File names, Img areas)
    /// </summary>
    class MetaDataContainer
    {
        /// <summary>
        /// Each entry's own index is the position in Trigs of the trigger it is attached to, or -1
        /// when it is not attached.
        /// </summary>
        private List<BasicMetaDataObject> Ids; // The Ids fields list
        /// <summary>
        /// A trigger's own index points back into Ids. It is set only for a GLPL link or by
        /// AttachTrigToId, so an id can point to a trigger that does not point back.
        /// </summary>
        private List<BasicMetaDataObject> Trigs; // The Trigers list

        /// <summary>
        /// Position in Ids of the focused mark, or -1. SetCurrArea keeps at most one of IdsIndx and
        /// TrigsIndx different from -1.
        /// </summary>
        private int IdsIndx = -1;
        /// <summary>
        /// Position in Trigs of the focused trigger, or -1.
        /// </summary>
        private int TrigsIndx = -1;

        public MetaDataContainer()
        {
            // 10 is only the starting capacity. The lists grow as marks are added.
            Ids = new List<BasicMetaDataObject>(10);
            Trigs = new List<BasicMetaDataObject>(10);
        }

        // check if the two marks are overlapped
        // in area in current page result
        private bool checkIfOverlapped(int xMin, int yMin, int xMax, int yMax,
                                       MetaDataType type)
        {
            // The predicates read static parameters shared by all BasicMetaDataObject lookups.
            // These must be set right before each FindIndex call, because any lookup in between
            // replaces them.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax, type);
            // Both lists are searched, so a new mark is refused if it hits a trigger or an id of
            // any type.
            if ((Trigs.FindIndex(BasicMetaDataObject.IsIllegalAreaMarkPlacePredicate) != -1) ||
                (Ids.FindIndex(BasicMetaDataObject.IsIllegalAreaMarkPlacePredicate) != -1))
                return true;
            return false;
        }

        // === Writer Meta Data methods =============

        // private add id method
        // called from publirc methods
        private bool AddId(int xMin, int yMin, int xMax, int yMax, string text,
                           MetaDataType type)
        {
            // The mark is refused, and nothing is added, if it hits any existing trigger or id.
            if (checkIfOverlapped(xMin, yMin, xMax, yMax, type))
                return false;

            BasicMetaDataObject basiData;
            // create the new data reader object
            basiData = new BasicMetaDataObject(xMin, yMin, xMax, yMax, text, type);
            Ids.Add(basiData);
            return true;
        }

        // add trig methodc called from paint wrk manager
        // also called from Add trig method
        // trig text is unset
        public bool AddTrigger(int xMin, int yMin, int xMax, int yMax, string text)
        {
            // A trigger is refused if it hits any existing mark, the same rule that applies to
            // ids.
            if (checkIfOverlapped(xMin, yMin, xMax, yMax, MetaDataType.Trigger))
                return false;
            //create the new mark object
            BasicMetaDataObject trigObj = new BasicMetaDataObject
                (xMin, yMin, xMax, yMax, text, MetaDataType.Trigger);
            Trigs.Add(trigObj);
            return true;
        }

        // add trig method called from paint wrk manager
        // also called from Add trig method
        // the method attach an exsiting id to trigehr
        public bool AttachTrigToId(int xId, int yId, int xTrig, int yTrig)
        {

            // This is a point lookup with only the corner given. The id whose area holds that
            // point is found.
            BasicMetaDataObject.setPredicateParams(xId, yId, MetaDataType.UnKnown);

            //find the id
            int indx1 = Ids.FindIndex(BasicMetaDataObject.ContainedPredicate);
            if (indx1 == -1)
                return false;

            // An id already linked to a trigger cannot be attached again. Detach it first.
            if (Ids[indx1].GetIndex() != -1)
                return false;

            // The predicate parameters are set again, because the id lookup above used the shared
            // ones.
            BasicMetaDataObject.setPredicateParams(xTrig, yTrig, MetaDataType.UnKnown);
            //find the trigger
            int indx2 = Trigs.FindIndex(BasicMetaDataObject.ContainedPredicate);
            if (indx2 == -1)
                return false;
            //set Trig's index to id
            Trigs[indx2].SetIndex(indx1);
            // set id's index to trig
            Ids[indx1].SetIndex(indx2);
            // The link is written in both directions, so this id also counts as the GLPL partner
            // of the trigger.
            return true;
        }

        // deletes a trigger & its references
        private bool DeleteTrigAux(BasicMetaDataObject Trig)
        {
            // The position must be read before RemoveAt, because every later trigger moves down by
            // one.
            int indx1 = Trigs.IndexOf(Trig); // found its index
            Trigs.RemoveAt(indx1); // remove the area
            int indx2;
            // Ids hold trigger positions, so each link has to follow the removal. Ids linked to
            // the removed trigger become -1, and links past it move down by one. For example,
            // removing trigger 2 turns an id link of 4 into 3 and leaves a link of 1 unchanged.
            foreach (BasicMetaDataObject obj in Ids) //updeat trigger index in ids
            {
                indx2 = obj.GetIndex();
                if (indx1 == indx2)
                    obj.SetIndex(-1);
                else if (indx1 < indx2)
                    obj.SetIndex(indx2 - 1);
            }
            // This always returns true. The trigger passed in is expected to be in Trigs.
            return true;

        }

        // Triggers hold id positions, so their back links follow an id's removal, as DeleteTrigAux
        // makes the ids' links follow a trigger's.
        private void DeleteIdAux(int indx1)
        {
            foreach (BasicMetaDataObject obj in Trigs)
            {
                int indx2 = obj.GetIndex();
                if (indx1 == indx2)
                    obj.SetIndex(-1);
                else if (indx1 < indx2)
                    obj.SetIndex(indx2 - 1);
            }
        }

        // Mark / id deleting method
        public bool DeleteId(int xMin, int yMin, int xMax, int yMax, MetaDataType type)
        {
            // The id must match these exact coordinates and this type. A point inside the area is
            // not enough.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax, type);

            // Only the first exact match is removed.
            int indx = Ids.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if (indx == -1)
                return false;

            // remove the area
            Ids.RemoveAt(indx);
            DeleteIdAux(indx);

            return true;
        }

        // Mark / id deleting method
        public bool DeleteTrig(int xMin, int yMin, int xMax, int yMax)
        {
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax,
                                                    MetaDataType.Trigger);
            // The trigger is matched by its exact area, and removal goes through DeleteTrigAux so
            // that id links stay aligned.
            int indx = Trigs.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if (indx == -1)
                return false;
            return DeleteTrigAux(Trigs[indx]); // remove the area
        }

        // changes id coards method
        // called when id coards have changed
        // unclude the situation of coards overlapped
        //  of two or more objects
        private bool checkIfOverlappedIdUpDate
            (int xMin, int yMin, int xMax, int yMax, int index)
        {
            // The type is UnKnown because overlap is tested against marks of every type.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax,
                                                            MetaDataType.UnKnown);
            // The id at index is skipped, so a mark is not found to overlap itself. Two ranges are
            // searched around it: with 5 ids and index 2, the ranges are [0,1] and [3,4], a count
            // of 5-2-1=2.
            if ((Ids.FindIndex(0, index, BasicMetaDataObject.OverLappedPredicate) != -1) ||
                (Ids.FindIndex(index + 1, Ids.Count - index - 1, BasicMetaDataObject.OverLappedPredicate) != -1) ||
                (Trigs.FindIndex(BasicMetaDataObject.OverLappedPredicate) != -1)
                )
                return true;
            return false;
        }

        // changes id coards method
        // called when id coards have changed
        public bool changeCoardsId(int orgInX, int orgInY, int newMinX, int newMinY,
                               int newMaxX, int newMaxY)
        {
            // The id is found by a point inside its current area, usually its old top-left corner.
            BasicMetaDataObject.setPredicateParams(orgInX, orgInY, MetaDataType.UnKnown);
            int indx = Ids.FindIndex(BasicMetaDataObject.ContainedPredicate);
            if (indx == -1)
                return false;

            // changing the coards in the mark object
            Ids[indx].SetCoards(newMinX, newMinY, newMaxX, newMaxY);
            return true;
        }

        // changes id coards method
        // called when id coards have changed
        public bool ChangeCurrIdCoards(int newMinX, int newMinY,
                            int newMaxX, int newMaxY)
        {
            // When an id is focused it takes precedence. The focused trigger is used only when no
            // id is focused.
            if (IdsIndx != -1)
            {
                Ids[IdsIndx].SetCoards(newMinX, newMinY, newMaxX, newMaxY);
                return true;
            }
            if (TrigsIndx != -1)
            {
                Trigs[TrigsIndx].SetCoards(newMinX, newMinY, newMaxX, newMaxY);
                return true;
            }
            return false;
        }

        // changes trig coords method
        // called when trig coords have changed
        // unclude the situation of coords overlapped
        //  of two or more objects
        private bool checkIfOverlappedTrigUpDate
            (int xMin, int yMin, int xMax, int yMax, int index)
        {
            // The type is UnKnown so that all types take part in the overlap test.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax,
                                                            MetaDataType.UnKnown);
            // The trigger being moved is left out by searching the ranges before and after its
            // index. All ids are then checked.
            if ((Trigs.FindIndex(0, index, BasicMetaDataObject.OverLappedPredicate) != -1) ||
                (Trigs.FindIndex(index + 1, Trigs.Count - index - 1, BasicMetaDataObject.OverLappedPredicate) != -1) ||
                (Ids.FindIndex(BasicMetaDataObject.OverLappedPredicate) != -1)
                )
                return true;
            return false;
        }

        // changes trig coords method
        // called when trig coords have changed
        public bool changeCoardsTrig(int orgInX, int orgInY, int newMinX, int newMinY,
                               int newMaxX, int newMaxY)
        {
            BasicMetaDataObject.setPredicateParams(orgInX, orgInY, MetaDataType.UnKnown);
            // The trigger is found by a point inside its present area. Its index then tells the
            // overlap test which entry to skip.
            int indx = Trigs.FindIndex(BasicMetaDataObject.ContainedPredicate);
            if (indx == -1)
                return false;
            // A move that would hit another trigger or any id is refused, and the old area is
            // kept.
            if (checkIfOverlappedTrigUpDate(newMinX, newMinY, newMaxX, newMaxY, indx))
                return false;
            // changing the coords in the mark object
            Trigs[indx].SetCoards(newMinX, newMinY, newMaxX, newMaxY);
            return true;
        }

        // checks a type wich is in a given area
        // used with left top corners only
        // retruns the object found type or unknown type
        public MetaDataType GetTypeInArea(int xMin, int yMin,
                                          int xMax, int yMax)
        {
            // Triggers are searched before ids, so a point covered by both reports Trigger.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax,
                                                   MetaDataType.UnKnown);
            int indx = Trigs.FindIndex(BasicMetaDataObject.ContainedPredicate);
            if (indx != -1)
                return Trigs[indx].GetDataType();
            indx = Ids.FindIndex(BasicMetaDataObject.ContainedPredicate);
            if (indx != -1)
                return Ids[indx].GetDataType();
            return MetaDataType.UnKnown;
        }

        // checks a type wich is in a given area
        // used with left top corners only
        // retruns the object found type or unknown type
        public MetaDataType GetTypeInArea(int x1, int y1)
        {
            // A single point is passed as a zero-size area, so ContainedPredicate finds the mark
            // that holds it.
            return GetTypeInArea(x1, y1, x1, y1);
        }

        // called fron OCR with id corner left & up only
        // return true if and id (ofset doc or data field) 
        // is attached to a trigger
        public bool IsIdAttachedToTrig(int xIn, int yIn)
        {
            BasicMetaDataObject.setPredicateParams(xIn, yIn, xIn, yIn,
                                                            MetaDataType.UnKnown);
            // A point inside a trigger counts as attached even if that trigger has no link.
            int indx = Trigs.FindIndex(BasicMetaDataObject.ContainedPredicate);
            if (indx != -1)
                return true;
            // find the ids index
            indx = Ids.FindIndex(BasicMetaDataObject.ContainedPredicate);
            // The point is expected to lie in some id area, because this line reads Ids at the
            // found index.
            return Ids[indx].GetIndex() != -1;
        }

        // called fromGlbl Trigs form m_OCRDataHandler
        // in order to present the attached triggers in a list box
        public void ExportTrigsToIdList(ref List<string> listStr)
        {
            string strList;
            int minX = 0;
            int minY = 0;
            int maxX = 0;
            int maxY = 0;
            int indx;
            foreach (BasicMetaDataObject obj in Trigs)
            {
                indx = obj.GetIndex();
                // Only triggers that have a back link, such as GLPL ones, are listed.
                if (indx != -1)
                {
                    // The ref variables are reused and overwritten for each trigger.
                    obj.GetCoards(ref minX, ref minY, ref maxX, ref maxY);
                    strList = string.Format("{0} : Location ({1} , {2} , {3}, {4})",
                        obj.GetText(),
                        minX, minY, maxX, maxY);
                    listStr.Add(strList);
                }
            }

        }

        // called from GlbTrigs form m_OCRDataHandler
        // in order to present all triggers in a list
        public void ExportAllTrigsList(ref List<string> listStr)
        {
            string strList;
            int minX = 0;
            int minY = 0;
            int maxX = 0;
            int maxY = 0;
            foreach (BasicMetaDataObject obj in Trigs)
            {
                obj.GetCoards(ref minX, ref minY, ref maxX, ref maxY);
                strList = string.Format("{0} : Location ({1} , {2} , {3}, {4})",
                    obj.GetText(),
                    minX, minY, maxX, maxY);
                listStr.Add(strList);
            }
        }

        // called from GlbTrigs form m_OCRDataHandler
        // print all triggers as a numbered list
        public void ExportAvailableTrigsList(ref List<string> listStr)
        {
            // Numbering starts at 1 and follows the order of Trigs. {5} is used first in the
            // format so that the number leads the line, for example "1- word : Location (…)".
            int indxList = 1;
            string strList;
            int minX = 0;
            int minY = 0;
            int maxX = 0;
            int maxY = 0;
            foreach (BasicMetaDataObject obj in Trigs)
            {
                obj.GetCoards(ref minX, ref minY, ref maxX, ref maxY);
                strList = string.Format("{5}- {0} : Location ({1} , {2} , {3}, {4})",
                    obj.GetText(), minX, minY, maxX, maxY, indxList++);
                listStr.Add(strList);
            }
        }

        //  clears Meta Data elements data (not the image data)
        public void ClearData()
        {
            // The focus indices are reset with the lists they index.
            if (Ids != null) Ids.Clear();
            if (Trigs != null) Trigs.Clear();
            IdsIndx = TrigsIndx = -1;
        }

        // called fron OCR 
        // return the cords oh & id's attached trigger
        public void GetIdAttachedTrig(int xId, int yId,
                                    ref int xMin, ref int yMin, ref int xMax, ref int yMax)
        {
            // The id is looked up by a point. When nothing is found, or the id is not linked, the
            // ref outputs keep the values the caller passed in.
            BasicMetaDataObject.setPredicateParams(xId, yId, xId, yId, MetaDataType.UnKnown);
            // find the ids index
            int indx = Ids.FindIndex(BasicMetaDataObject.ContainedPredicate);
            if (indx != -1)
            {
                // indx now holds a position in Trigs, not in Ids.
                indx = Ids[indx].GetIndex();
                if (indx != -1)
                    Trigs[indx].GetCoards(ref xMin, ref yMin, ref xMax, ref yMax);
            }
        }

        private bool AddDataORG(int xMin, int yMin, int xMax, int yMax, string text,
                           MetaDataType type)
        {
            if (checkIfOverlapped(xMin, yMin, xMax, yMax, type))
                return false;

            BasicMetaDataObject basiData;
            // create the new data reader object
            basiData = new BasicMetaDataObject(xMin, yMin, xMax, yMax, text, type);
            // Triggers and ids go to separate lists. Every type other than Trigger goes to Ids.
            if (type == MetaDataType.Trigger)
                Trigs.Add(basiData);
            else
                Ids.Add(basiData);
            return true;
        }

        // called by from m_OCRDataHandler while loading margin file data
        // return false if two areas are overlapped 
        // adds meta data object to MetaData container
        public bool AddData(ref int xMin, ref int yMin, ref int xMax, ref int yMax,
                            string text, MetaDataType type)
        {
            // Loaded areas follow the same overlap rule as hand-drawn ones, so a file holding
            // overlapping marks loads only the first of them.
            if (checkIfOverlapped(xMin, yMin, xMax, yMax, type))
                return false;

            BasicMetaDataObject basiData;
            // create the new data reader object
            basiData = new BasicMetaDataObject(xMin, yMin, xMax, yMax, text, type);
            // The type decides the list. Because links are positions, the load order sets the
            // indices.
            if (type == MetaDataType.Trigger)
                Trigs.Add(basiData);
            else
                Ids.Add(basiData);
            return true;
        }

        // sets a feild name to an id
        // called when established new id attached trigger 
        private bool SetFeildToId(int xMin, int yMin, int xMax, int yMax,
                                    string FeildName, MetaDataType type)
        {
            // Both the exact area and the type must match.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax, type);

            int indx = Ids.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if (indx == -1)
                return false;
            Ids[indx].SetFieldName(FeildName);
            return true;
        }

        // gets a feild name from an id
        // called when established new id attached trigger 
        // is called for data field id only 
        // returns null otherwiss
        private string GetFeildNameId(int xMin, int yMin, int xMax, int yMax,
                                        MetaDataType type)
        {
            // Only DataField ids have a field name here. For any other type this returns null
            // without searching.
            if (type != MetaDataType.DataField)
                return null;
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax, type);
            int indx = Ids.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if (indx == -1)
                return null;
            return Ids[indx].GetFieldName();
        }

        // Sets (stors foccused index of) current mark
        // from the painter
        // called by area taker UI calss
        public bool SetCurrArea(int xMin, int yMin, int xMax, int yMax,
                                            MetaDataType type)
        {
            // Ids are searched first. If an id and a trigger have the same area and type, the id
            // gets the focus.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax, type);

            int indx = Ids.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if (indx != -1)
            {
                IdsIndx = indx;
                // Focusing an id clears the trigger focus, so later "current" calls act on one
                // list only.
                TrigsIndx = -1;
                return true;
            }
            indx = Trigs.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if (indx != -1)
            {
                TrigsIndx = indx;
                // Focusing a trigger clears the id focus.
                IdsIndx = -1;
                return true;
            }
            return false;
        }

        // returns the text of the trig attached
        // to the current focused Id
        public string GetCurrIdAttachedTrigText()
        {
            // Returns null when no id is focused or the focused id has no trigger.
            if ((IdsIndx == -1) || (Ids[IdsIndx].GetIndex() == -1))
                return null;
            return Trigs[Ids[IdsIndx].GetIndex()].GetText();
        }

        // returns the current focuse Id isn uymeric type
        // is called for dataField Id fill controls only
        public bool GetCurrIdIsNumeric()
        {
            // Only DataField and OutFileName ids carry the numeric flag. For other types, or when
            // nothing is focused, this reports false.
            if ((IdsIndx == -1) ||
                ((Ids[IdsIndx].GetDataType() != MetaDataType.DataField) &&
                (Ids[IdsIndx].GetDataType() != MetaDataType.OutFileName)))
                return false;
            return Ids[IdsIndx].GetIsNumeric();

        }

        // returns the current focusd field name
        // called in order to get field name 
        // for page sum extra - print separating areas 
        public string GetCurrIdFieldName()
        {
            // Only DataField and ImgField ids have a field name here. For others this returns
            // null.
            if ((IdsIndx == -1 ||
                (Ids[IdsIndx].GetDataType() != MetaDataType.DataField) &&
                ((Ids[IdsIndx].GetDataType() != MetaDataType.ImgField))
                ))
                return null;
            return Ids[IdsIndx].GetFieldName();
        }

        // returns the current focusd coords text
        public string GetCurrAreaText()
        {
            // When an id is focused its text takes precedence over the trigger text.
            if (IdsIndx != -1)
                return Ids[IdsIndx].GetText();
            if (TrigsIndx != -1)
                return Trigs[TrigsIndx].GetText();
            return null;
        }


        // sets the current focused field name
        public void SetCurrIdFieldName(string ODataField)
        {
            // The value is ignored unless the focused id is a DataField or an ImgField.
            if ((IdsIndx == -1 ||
                (Ids[IdsIndx].GetDataType() != MetaDataType.DataField) &&
                ((Ids[IdsIndx].GetDataType() != MetaDataType.ImgField))
                ))
                return;
            Ids[IdsIndx].SetFieldName(ODataField);
        }

        // sets the current focuse Id isn uymeric type
        // is called for dataField Id fill controls only
        public void SetCurrIdIsNumeric(bool inIsNumeric)
        {
            // The value is ignored unless the focused id is a DataField or an OutFileName.
            if ((IdsIndx == -1) ||
                ((Ids[IdsIndx].GetDataType() != MetaDataType.DataField) &&
                (Ids[IdsIndx].GetDataType() != MetaDataType.OutFileName)))
                return;

            Ids[IdsIndx].SetIsNumeric(inIsNumeric);

        }

        // sets the current focused coords text
        public void SetCurrMarkText(string Ntext)
        {
            // An id focus takes precedence. With no focus this does nothing.
            if (IdsIndx != -1)
                Ids[IdsIndx].SetText(Ntext);
            else if (TrigsIndx != -1)
                Trigs[TrigsIndx].SetText(Ntext);
        }

        //detaches the current focse id from rrigger
        // called from drag drop when attached area is delteted
        // and from attach trig to id when trig has deleted
        public void DettachCurrIdTrig()
        {
            // With no focus, or with a Trigger-typed entry, there is no link to clear.
            if ((IdsIndx == -1) ||
                (Ids[IdsIndx].GetDataType() == MetaDataType.Trigger)
                )
                return; // nothing to do here
            int trigIndx;
            trigIndx = Ids[IdsIndx].GetIndex();
            if (trigIndx != -1)
            {
                // The back link is cleared only when it points to this id. A trigger can be shared
                // by several ids while its back link names just one of them.
                if (Trigs[trigIndx].GetIndex() == IdsIndx)
                    Trigs[trigIndx].SetIndex(-1);
            }
            // The id side is always cleared, whether or not the trigger pointed back.
            Ids[IdsIndx].SetIndex(-1);
        }

        // attaches the current focuse Id to an existing trig 
        // called from ui related class 
        // returns false if no trig is found in the given coords
        // or no Id is focused
        // in dedicated page size xml glbl triggers must  have a plane id;
        public bool AttachCurrIdToTrig(int xMin, int yMin, int xMax, int yMax, bool isGlplTrig)
        {
            // find the trigger
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax, MetaDataType.Trigger
                                                    );
            // The trigger must match the exact area. A point inside is not enough.
            int indx2 = Trigs.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if ((indx2 == -1) ||
                 (IdsIndx == -1))
                return false;
            // An earlier link of the focused id is overwritten; its old trigger's back index to
            // this id is cleared first.
            if (Ids[IdsIndx].GetIndex() != -1 && Trigs[Ids[IdsIndx].GetIndex()].GetIndex() == IdsIndx)
                Trigs[Ids[IdsIndx].GetIndex()].SetIndex(-1);
            // Only a GLPL link writes the back index. A plain link leaves the trigger's index as
            // it was.
            if (isGlplTrig)
                Trigs[indx2].SetIndex(IdsIndx);
            Ids[IdsIndx].SetIndex(indx2);
            return true;
        }

        // sets a DataField feildName to Id in coardes given
        public bool SetIdFieldName(int xMin, int yMin, int xMax, int yMax, string FieldName)
        {
            // Only an id of type DataField with exactly this area is updated.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax, MetaDataType.DataField);

            int indx = Ids.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if (indx == -1)
                return false;
            Ids[indx].SetFieldName(FieldName);
            return true;
        }

        // sets src address & image type to imgae filed in coardes given
        public bool SetImageFieldData(int xMin, int yMin, int xMax, int yMax,
                                      string imgSrcStr, string imgTypeStr)
        {
            // Only an ImgField with exactly this area is matched.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax, MetaDataType.ImgField);
            int indx = Ids.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if (indx == -1)
                return false;
            // An image field reuses the field name slot for the source and the text slot for the
            // image type. The XML export writes them as imgSource and imgTitle.
            Ids[indx].SetFieldName(imgSrcStr);
            Ids[indx].SetText(imgTypeStr);
            return true;
        }

        // returns whether the current focused Id is attached to a trig
        public bool IsCurrIdAttachedToTrig()
        {
            if (IdsIndx == -1)
                return false;
            return Ids[IdsIndx].GetIndex() != -1;
        }

        // returns whether the current focused Id is attached to a GLPL trig
        public bool IsCurrIdAttachedToTrigGlpl()
        {
            // An id counts as GLPL-attached only when its trigger's back index names this same id.
            if (IdsIndx == -1 || Ids[IdsIndx].GetIndex() == -1)
                return false;
            // The inner GetIndex is a position in Trigs, and the outer one is a position back in
            // Ids.
            return Trigs[Ids[IdsIndx].GetIndex()].GetIndex() == IdsIndx;
        }

        // returns current Id focused attached trig coords
        public void GetCurrIdAttachedTrigCoards(ref int xMin, ref int yMin, ref int xMax, ref int yMax)
        {
            // When no id is focused or it has no trigger, all four outputs are set to -1.
            if ((IdsIndx != -1) && (Ids[IdsIndx].GetIndex() != -1))
                Trigs[Ids[IdsIndx].GetIndex()].
                    GetCoards(ref xMin, ref yMin, ref xMax, ref yMax);
            else
                xMin = yMin = xMax = yMax = -1;

        }
        // attaches an existing trig in given cordes
        // to current focused id
        // called when trig exsits 
        //in dedicated page size xml glbl triggers must have plane id;
        public bool AttachTrigToCurrId(int xMinTrig, int yMinTrig, int xMaxTrig, int yMaxTrig, bool isGlplTrig)
        {
            // Without a focused id nothing is attached.
            if (IdsIndx == -1 || Ids[IdsIndx].GetIndex() != -1)
                return false; // Id is already attached to a trig
            // find the trigger
            BasicMetaDataObject.setPredicateParams(xMinTrig, yMinTrig, xMaxTrig, yMaxTrig,
                                                    MetaDataType.Trigger);
            // The trigger is matched by its exact area and the Trigger type.
            int indxTrig = Trigs.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if (indxTrig == -1)
                return false;

            // A GLPL link also makes the trigger point back to the focused id.
            if (isGlplTrig)
                Trigs[indxTrig].SetIndex(IdsIndx);
            Ids[IdsIndx].SetIndex(indxTrig);
            return true;

        }


        // deletes the current focused Id
        public bool DeleteCurrId()
        {
            // Without a focused id nothing is removed.
            if (IdsIndx == -1)
                return false;
            // remove the area
            Ids.RemoveAt(IdsIndx);
            DeleteIdAux(IdsIndx);
            // The focus is cleared because the index no longer names the removed entry.
            IdsIndx = -1;
            return true;
        }

        // deletes the current focused trig
        // contains care of attached ids 
        public bool DeleteCurrTrig()
        {
            if (TrigsIndx == -1)
                return false;
            // Removal goes through DeleteTrigAux so that id links into Trigs shift as well. The
            // focus is cleared, as DeleteCurrId clears its own.
            bool deleted = DeleteTrigAux(Trigs[TrigsIndx]);
            TrigsIndx = -1;
            return deleted;
        }

        // export setup doc Ids to xml 
        // called from Exp form 
        public void ExportDocIdsToXML(int pageNum, ref XmlTextWriter xmlWriter,
                                      TextFileHandle InTextFile)
        {
            /* Trig coards in global textual file*/
            int minTrigX = 0;
            // The trigger area comes from the layout coordinates. searchTextCoards maps it to
            // where the trigger sits on the given page.
            int minTrigY = 0;
            int maxTrigX = 0;
            int maxTrigY = 0;

            /* Id coards in global textual file*/
            int minIdX = 0;
            int minIdY = 0;
            int maxIdX = 0;
            int maxIdY = 0;

            /* Id coards in page setting Ofsets*/
            int minIdOfstX = 0;
            int minIdOfstY = 0;
            int maxIdOfstX = 0;
            int maxIdOfstY = 0;

            // -1 until searchTextCoards sets these. The same variables carry over between ids.
            int pageMinX = -1;
            int pageMinY = -1;

            string str = string.Empty;
            foreach (BasicMetaDataObject obj in Ids)
            {
                // Only DocId entries are written. A linked id is written relative to its trigger,
                // and an unlinked one with its plain coordinates.
                if (obj.GetDataType() == MetaDataType.DocId)
                    if (obj.GetIndex() != -1)
                    {
                        str = obj.GetText();

                        obj.GetCoards(ref minIdOfstX, ref minIdOfstY,
                                      ref maxIdOfstX, ref maxIdOfstY);
                        Trigs[obj.GetIndex()].GetCoards(ref minTrigX, ref minTrigY,
                                               ref maxTrigX, ref maxTrigY);

                        // This finds the top-left of the trigger word on page pageNum, so the id
                        // offsets can be measured from it.
                        InTextFile.searchTextCoards(pageNum,
                                                               minTrigX, minTrigY,
                                                               maxTrigX, maxTrigY, ref pageMinX, ref pageMinY);
                        xmlWriter.WriteStartElement("WordData");
                        xmlWriter.WriteAttributeString("Type", "OfstTrig");

                        xmlWriter.WriteElementString("KeyWord", str);
                        xmlWriter.WriteElementString("TrigWord", Trigs[obj.GetIndex()].GetText());

                        // The offset is measured from the trigger's place on the page. For
                        // example, an id at 350 with the trigger found at 300 gives Xmin 50.
                        xmlWriter.WriteElementString("Xmin", (minIdOfstX - pageMinX).ToString());
                        xmlWriter.WriteElementString("Ymin", (minIdOfstY - pageMinY).ToString());
                        xmlWriter.WriteElementString("Xmax",
                                                    (maxIdOfstX - pageMinX).ToString());

                        xmlWriter.WriteElementString("Ymax",
                                                    (maxIdOfstY - pageMinY).ToString());
                        xmlWriter.WriteEndElement();
                    }
                    else
                    {
                        // Without a trigger the coordinates are written unchanged, as an "OfstDoc"
                        // entry.
                        str = obj.GetText();
                        obj.GetCoards(ref minIdX, ref minIdY, ref maxIdX, ref maxIdY);
                        xmlWriter.WriteStartElement("WordData");
                        xmlWriter.WriteAttributeString("Type", "OfstDoc");
                        xmlWriter.WriteElementString("KeyWord", str);
                        xmlWriter.WriteElementString("Xmin", minIdX.ToString());
                        xmlWriter.WriteElementString("Ymin", minIdY.ToString());
                        xmlWriter.WriteElementString("Xmax", maxIdX.ToString());
                        xmlWriter.WriteElementString("Ymax", maxIdY.ToString());
                        xmlWriter.WriteEndElement();
                    }
            }
        }

        // export setup data feilds to xml 
        // called from Exp form 
        public void ExportDataFieldsToXML(int pageNum, ref XmlTextWriter xmlWriter,
                                      TextFileHandle InTextFile)
        {
            /* Trig coards in global textual file*/
            int minTrigX = 0;
            int minTrigY = 0;
            int maxTrigX = 0;
            int maxTrigY = 0;

            /* Id coards in global textual file*/
            int minIdX = 0;
            int minIdY = 0;
            int maxIdX = 0;
            int maxIdY = 0;

            /* Id coards in page setting Ofsets*/
            int minIdOfstX = 0;
            int minIdOfstY = 0;
            int maxIdOfstX = 0;
            int maxIdOfstY = 0;

            // -1 until searchTextCoards fills them.
            int pageMinX = -1;
            int pageMinY = -1;
            foreach (BasicMetaDataObject obj in Ids)
            {
                // Only DataField ids are written, each with its IsNumeric flag and field name.
                if (obj.GetDataType() == MetaDataType.DataField)
                    if (obj.GetIndex() != -1)
                    {
                        obj.GetCoards(ref minIdOfstX, ref minIdOfstY,
                                      ref maxIdOfstX, ref maxIdOfstY);
                        Trigs[obj.GetIndex()].GetCoards(ref minTrigX, ref minTrigY,
                                               ref maxTrigX, ref maxTrigY);

                        // The trigger's position on this page becomes the origin for the offsets
                        // below.
                        InTextFile.searchTextCoards(pageNum,
                                                        minTrigX, minTrigY,
                                                        maxTrigX, maxTrigY, ref pageMinX, ref pageMinY);
                        xmlWriter.WriteStartElement("DataField");
                        xmlWriter.WriteAttributeString("Type", "OfstTrig");
                        xmlWriter.WriteAttributeString("IsNumeric", obj.GetIsNumeric().ToString());
                        xmlWriter.WriteElementString("Data_Field_Name", obj.GetFieldName());

                        xmlWriter.WriteElementString("TrigWord", Trigs[obj.GetIndex()].GetText());
                        // The offset is id minus trigger page position. For example, 420-400 gives
                        // 20.
                        xmlWriter.WriteElementString("Xmin", (minIdOfstX - pageMinX).ToString());
                        xmlWriter.WriteElementString("Ymin", (minIdOfstY - pageMinY).ToString());
                        xmlWriter.WriteElementString("Xmax",
                                                    (maxIdOfstX - pageMinX).ToString());

                        xmlWriter.WriteElementString("Ymax",
                                                    (maxIdOfstY - pageMinY).ToString());
                        xmlWriter.WriteEndElement();
                    }
                    else
                    {
                        // An unlinked field keeps its absolute coordinates, written as "OfstDoc".
                        obj.GetCoards(ref minIdX, ref minIdY, ref maxIdX, ref maxIdY);
                        xmlWriter.WriteStartElement("DataField");
                        xmlWriter.WriteAttributeString("Type", "OfstDoc");
                        xmlWriter.WriteAttributeString("IsNumeric", obj.GetIsNumeric().ToString());
                        xmlWriter.WriteElementString("Data_Field_Name", obj.GetFieldName());
                        xmlWriter.WriteElementString("Xmin", minIdX.ToString());
                        xmlWriter.WriteElementString("Ymin", minIdY.ToString());
                        xmlWriter.WriteElementString("Xmax", maxIdX.ToString());
                        xmlWriter.WriteElementString("Ymax", maxIdY.ToString());
                        xmlWriter.WriteEndElement();
                    }
            }
        }

        // export setup graphic areas to xml 
        // called from Exp form 
        public void ExportImgFieldsToXML(int pageNum, ref XmlTextWriter xmlWriter,
                                      TextFileHandle InTextFile)
        {
            /* Trig coards in global textual file*/
            int minTrigX = 0;
            int minTrigY = 0;
            int maxTrigX = 0;
            int maxTrigY = 0;

            /* Id coards in global textual file*/
            int minIdX = 0;
            int minIdY = 0;
            int maxIdX = 0;
            int maxIdY = 0;

            /* Id coards in page setting Ofsets*/
            int minIdOfstX = 0;
            int minIdOfstY = 0;
            int maxIdOfstX = 0;
            int maxIdOfstY = 0;

            int pageMinX = -1;
            int pageMinY = -1;
            foreach (BasicMetaDataObject obj in Ids)
            {
                // Only ImgField ids are written. Their source and title come from the field name
                // and text slots.
                if (obj.GetDataType() == MetaDataType.ImgField)
                    if (obj.GetIndex() != -1)
                    {
                        obj.GetCoards(ref minIdOfstX, ref minIdOfstY,
                                      ref maxIdOfstX, ref maxIdOfstY);
                        Trigs[obj.GetIndex()].GetCoards(ref minTrigX, ref minTrigY,
                                               ref maxTrigX, ref maxTrigY);

                        // The trigger's page position is the origin for the image area offsets.
                        InTextFile.searchTextCoards(pageNum,
                                                        minTrigX, minTrigY,
                                                        maxTrigX, maxTrigY, ref pageMinX, ref pageMinY);
                        xmlWriter.WriteStartElement("ImgField");
                        xmlWriter.WriteAttributeString("Type", "OfstTrig");
                        xmlWriter.WriteElementString("imgSource", obj.GetFieldName());
                        xmlWriter.WriteElementString("imgTitle", obj.GetText());
                        xmlWriter.WriteElementString("TrigWord", Trigs[obj.GetIndex()].GetText());
                        // The offset is measured from the trigger found on the page, as for data
                        // fields.
                        xmlWriter.WriteElementString("Xmin", (minIdOfstX - pageMinX).ToString());
                        xmlWriter.WriteElementString("Ymin", (minIdOfstY - pageMinY).ToString());
                        xmlWriter.WriteElementString("Xmax",
                                                    (maxIdOfstX - pageMinX).ToString());

                        xmlWriter.WriteElementString("Ymax",
                                                    (maxIdOfstY - pageMinY).ToString());
                        xmlWriter.WriteEndElement();
                    }
                    else
                    {
                        // Without a trigger the absolute area is written.
                        obj.GetCoards(ref minIdX, ref minIdY, ref maxIdX, ref maxIdY);
                        xmlWriter.WriteStartElement("ImgField");
                        xmlWriter.WriteAttributeString("Type", "OfstDoc");
                        xmlWriter.WriteElementString("imgSource", obj.GetFieldName());
                        xmlWriter.WriteElementString("imgTitle", obj.GetText());
                        xmlWriter.WriteElementString("Xmin", minIdX.ToString());
                        xmlWriter.WriteElementString("Ymin", minIdY.ToString());
                        xmlWriter.WriteElementString("Xmax", maxIdX.ToString());
                        xmlWriter.WriteElementString("Ymax", maxIdY.ToString());
                        xmlWriter.WriteEndElement();
                    }
            }
        }

        // export global Trigs to paper size (page) Trigs 
        public void ExportPageGlplTrigToXML(int pageNum, ref XmlTextWriter xmlWriter,
                                      TextFileHandle InTextFile)
        {
            /* Trig coards in global textual file*/
            int minTrigX = 0;
            int minTrigY = 0;
            int maxTrigX = 0;
            int maxTrigY = 0;

            /* Id coards in global textual file*/
            int minIdX = 0;
            int minIdY = 0;
            int maxIdX = 0;
            int maxIdY = 0;

            int pageMinX = -1;
            int pageMinY = -1;
            // This walks the triggers, not the ids. A trigger's own index names the id it owns.
            foreach (BasicMetaDataObject obj in Trigs)
            {
                // trig with index attched to an id in ioncluded in xml
                // also when indes is plane id 
                if ((obj.GetIndex() != -1) &&
                    (Ids[obj.GetIndex()].GetDataType() != MetaDataType.DocId) && (Ids[obj.GetIndex()].GetDataType() != MetaDataType.SigLine))
                {
                    obj.GetCoards(ref minTrigX, ref minTrigY,
                                           ref maxTrigX, ref maxTrigY);
                    // The linked id's area supplies the offsets, and the trigger supplies only the
                    // origin.
                    Ids[obj.GetIndex()].GetCoards(ref minIdX, ref minIdY,
                                                  ref maxIdX, ref maxIdY);

                    // The offsets are measured from the trigger's place on this page. For example,
                    // an id at 120 with the trigger at 100 gives XminOfst 20.
                    InTextFile.searchTextCoards(pageNum,
                                                    minTrigX, minTrigY,
                                                    maxTrigX, maxTrigY, ref pageMinX,
                                                    ref pageMinY);
                    xmlWriter.WriteStartElement("GlplTrig");
                    // The element type names the linked id's MetaDataType.
                    xmlWriter.WriteAttributeString("Type", Ids[obj.GetIndex()].GetDataType().ToString());
                    xmlWriter.WriteElementString("TrigWord", obj.GetText());
                    xmlWriter.WriteElementString("XminOfst",
                                                (minIdX - pageMinX).ToString());
                    xmlWriter.WriteElementString("YminOfst",
                                                (minIdY - pageMinY).ToString());
                    xmlWriter.WriteElementString("XmaxOfst",
                                                (maxIdX - pageMinX).ToString());

                    xmlWriter.WriteElementString("YmaxOfst",
                                                (maxIdY - pageMinY).ToString());
                    xmlWriter.WriteEndElement();
                }

            }
        }


        // exports work space data (coards of fileds & triggers)
        public void ExportWrkSpcdata(int pageNum, ref XmlTextWriter xmlWriter,
                                      TextFileHandle InTextFile)
        {
            /* Trig coards in global textual file*/
            int minTrigX = 0;
            int minTrigY = 0;
            int maxTrigX = 0;
            int maxTrigY = 0;

            /* Id coards in page wrk space data file*/
            int minX = 0;
            int minY = 0;
            int maxX = 0;
            int maxY = 0;

            // Triggers are written first, in list order, so their order in the file matches the
            // positions that the id links use.
            xmlWriter.WriteStartElement("Triggers");

            // exporting triggers
            foreach (BasicMetaDataObject obj in Trigs)
            {
                // The raw layout coordinates are written, with no page offset applied.
                obj.GetCoards(ref minX, ref minY, ref maxX, ref maxY);
                xmlWriter.WriteStartElement("Trig");
                xmlWriter.WriteElementString("TrigWord", obj.GetText());
                xmlWriter.WriteElementString("Xmin", minX.ToString());
                xmlWriter.WriteElementString("Ymin", minY.ToString());
                xmlWriter.WriteElementString("Xmax", maxX.ToString());
                xmlWriter.WriteElementString("Ymax", maxY.ToString());
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();

            // exporting ids: datafield, docid, outputfilenamefield
            xmlWriter.WriteStartElement("Ids");
            // True when the linked trigger's back index names this id, written as IsGlplTrig.
            bool isGlplTrig;
            {
                bool isOcrOrOutType;
                // i follows the position in Ids for every entry, including types not written, so
                // it can be compared with a trigger's back index.
                int i = 0;

                foreach (BasicMetaDataObject obj in Ids)
                {
                    // Types outside the four cases open no element and are skipped below.
                    isOcrOrOutType = false;
                    switch (obj.GetDataType())
                    {
                        case MetaDataType.DataField:
                            xmlWriter.WriteStartElement("DataField");
                            xmlWriter.WriteAttributeString("IsNumeric", obj.GetIsNumeric().ToString());
                            xmlWriter.WriteElementString("DataFieldWord", obj.GetFieldName());
                            isOcrOrOutType = true;
                            break;
                        case MetaDataType.DocId:
                            xmlWriter.WriteStartElement("DocId");
                            isOcrOrOutType = true;
                            break;
                        case MetaDataType.OutFileName:
                            xmlWriter.WriteStartElement("OutFileName");
                            xmlWriter.WriteAttributeString("IsNumeric", obj.GetIsNumeric().ToString());
                            isOcrOrOutType = true;
                            break;
                        case MetaDataType.ImgField:
                            xmlWriter.WriteStartElement("ImgField");
                            xmlWriter.WriteElementString("DataFieldWord", obj.GetFieldName());
                            isOcrOrOutType = true;
                            break;

                    } // end switch
                    if (isOcrOrOutType)
                    {
                        obj.GetCoards(ref minX, ref minY, ref maxX, ref maxY);
                        xmlWriter.WriteElementString("Text", obj.GetText());
                        xmlWriter.WriteElementString("Xmin", minX.ToString());
                        xmlWriter.WriteElementString("Ymin", minY.ToString());
                        xmlWriter.WriteElementString("Xmax", maxX.ToString());
                        xmlWriter.WriteElementString("Ymax", maxY.ToString());

                        // A linked id also carries its trigger word and area. An unlinked id has
                        // none of the trigger elements.
                        if (obj.GetIndex() != -1)
                        {
                            // This is the GLPL test: the trigger points back to exactly this id.
                            isGlplTrig = (Trigs[obj.GetIndex()].GetIndex() == i);
                            Trigs[obj.GetIndex()].GetCoards(ref minTrigX, ref minTrigY,
                                                       ref maxTrigX, ref maxTrigY);

                            xmlWriter.WriteElementString("TrigWord", Trigs[obj.GetIndex()].GetText());
                            xmlWriter.WriteElementString("XminTrig", minTrigX.ToString());
                            xmlWriter.WriteElementString("YminTrig", minTrigY.ToString());
                            xmlWriter.WriteElementString("XmaxTrig",
                                                        maxTrigX.ToString());

                            xmlWriter.WriteElementString("YmaxTrig",
                                                        maxTrigY.ToString());

                            xmlWriter.WriteElementString("IsGlplTrig", isGlplTrig.ToString());

                        }
                        // This closes the element opened in the switch. It is reached only when
                        // one was opened.
                        xmlWriter.WriteEndElement();
                    }
                    // i is incremented for skipped entries too, so it stays equal to the Ids
                    // position.
                    i++;
                }

                // This closes "Ids".
                xmlWriter.WriteEndElement();
            }
        } // end method



        /*===========================================================*/
        // called when recived  TrigChanged event from UI interface
        /*===========================================================*/
        // returns a string representing current text
        public string GetAreaText(MetaDataType metaDataType,
            int xMin, int yMin, int xMax, int yMax)
        {
            // Only ids are searched, with the exact area and type given.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax, metaDataType);
            int indx = Ids.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            // When nothing matches, the text "Not found" is returned rather than null.
            if (indx == -1)
                return "Not found";
            return Ids[indx].GetText();
        }

        // sets the text of the id in the given coords
        //called when recived  TrigChanged event from UI interface
        public bool SetAreaText(MetaDataType metaDataType,
            int xMin, int yMin, int xMax, int yMax, string inText)
        {
            // Only an id with exactly this area and type is changed.
            BasicMetaDataObject.setPredicateParams(xMin, yMin, xMax, yMax, metaDataType);
            int indx = Ids.FindIndex(BasicMetaDataObject.ExactMarkPredicate);
            if (indx == -1)
                return false;

            Ids[indx].SetText(inText);
            return true;
        }
    }



}
