using System;
using System.Collections.Generic;
using System.Linq;

namespace SWD_GUI
{
    /// <summary>
    /// Holds the file-name identification rules in two independent sets: the main rules (words at
    /// offsets, key/value pairs) and the data-field rules, which also carry a field name. Each rule
    /// is stored in offset-keyed dictionaries and as a display string in a list, and removal works
    /// by parsing those display strings back, so the string formats and the parsers must stay in
    /// step.
    /// </summary>
    public class InFileNameIdent
    {
        /// <summary>
        /// Keyed by the start offset of the word in the file name; the value is the word itself, so
        /// the covered range is Key to Key + Length - 1.
        /// </summary>
        private Dictionary<int, string> WordOffsetPairDic;
        private Dictionary<int, string> KeyOffsetPairDic;
        private Dictionary<int, string> ValueOffsetPairDic;
        /// <summary>
        /// Maps a key's start offset to its value's start offset. The key and value texts are
        /// looked up in the two dictionaries above.
        /// </summary>
        private Dictionary<int, int> KeyValuePair;
        private string inputNameDelim;

        private string inputFileName;
        public string InputFileName
        {
            get { return inputFileName; }
            set { inputFileName = value; }
        }
        public string InputNameDelim
        {
            get { return inputNameDelim; }
        }
        /// <summary>
        /// Display strings for the main rules, in list-box order. HaveId and the undo copies rely
        /// on this list.
        /// </summary>
        List<string> FinalStringList = new List<string>();
        // data field structures
        private Dictionary<int, string> FieldWordOffsetPairDic;
        private Dictionary<int, string> FieldKeyOffsetPairDic;
        private Dictionary<int, string> FieldValueOffsetPairDic;
        private Dictionary<int, int> FieldKeyValuePair;
        private List<string> FieldFinalStringList;

        /// <summary>
        /// The delimiter starts as "None", meaning no separator, so key/value pairs must touch
        /// directly until a delimiter is set.
        /// </summary>
        public InFileNameIdent(string InputFileName)
        {
            WordOffsetPairDic = new Dictionary<int, string>();
            KeyOffsetPairDic = new Dictionary<int, string>();
            ValueOffsetPairDic = new Dictionary<int, string>();
            KeyValuePair = new Dictionary<int, int>();
            FinalStringList = new List<string>();
            inputNameDelim = "None";
            inputFileName = InputFileName;

            FieldWordOffsetPairDic = new Dictionary<int, string>();
            FieldKeyOffsetPairDic = new Dictionary<int, string>();
            FieldValueOffsetPairDic = new Dictionary<int, string>();
            FieldKeyValuePair = new Dictionary<int, int>();
            FieldFinalStringList = new List<string>();
        }
        // copy constractor (for undo list)
        public InFileNameIdent(InFileNameIdent InputFileNameIdSrc)
        {
            // Reuses the commit routine so an undo copy and a restore share one copy path.
            InFileNameIdentCommit(InputFileNameIdSrc);
        }
        /// <summary>
        /// Every collection is rebuilt from the source's contents, so later edits to either object
        /// leave the other unchanged. The strings inside are immutable, so sharing them is
        /// harmless.
        /// </summary>
        public void InFileNameIdentCommit(InFileNameIdent InputFileNameIdSrc)
        {
            // Copy all structures
            WordOffsetPairDic = new Dictionary<int, string>(InputFileNameIdSrc.WordOffsetPairDic);
            KeyOffsetPairDic = new Dictionary<int, string>(InputFileNameIdSrc.KeyOffsetPairDic);
            ValueOffsetPairDic = new Dictionary<int, string>(InputFileNameIdSrc.ValueOffsetPairDic);
            KeyValuePair = new Dictionary<int, int>(InputFileNameIdSrc.KeyValuePair);
            FinalStringList = new List<string>(InputFileNameIdSrc.FinalStringList);
            inputNameDelim = InputFileNameIdSrc.inputNameDelim;
            inputFileName = InputFileNameIdSrc.inputFileName;
            // also for the fields
            FieldWordOffsetPairDic = new Dictionary<int, string>(InputFileNameIdSrc.FieldWordOffsetPairDic);
            FieldKeyOffsetPairDic = new Dictionary<int, string>(InputFileNameIdSrc.FieldKeyOffsetPairDic);
            FieldValueOffsetPairDic = new Dictionary<int, string>(InputFileNameIdSrc.FieldValueOffsetPairDic);
            FieldKeyValuePair = new Dictionary<int, int>(InputFileNameIdSrc.FieldKeyValuePair);
            FieldFinalStringList = new List<string>(InputFileNameIdSrc.FieldFinalStringList);
        }

        // Set delimiter between words i.e. file name is: help_for_you_13042017
        // Delimiter seperate between every two words where the delimiter is "_"
        // This file name have 3 words where the seperator is only between two words !!
        // There is no delimiter after the last word
        // the delimiter must be set prior Key/Value and Word/Offset Pair can defined
        // because would be no control of ensuring delimiter don't apear intentionally in any word
        // NOTE: delimiter is optional ; delimiter is only one chatracher or "None"
        public bool InFileNameSetDelim(string NewDelim, ref string errMsg)
        {
            // check if there is already at least one filed defined i.e. user working backward !! delimiter must be SET prior 
            if (KeyOffsetPairDic.Count != 0)
            {
                errMsg = "At least one key value pair where defined with delimiter already set";
                return false;
            }
            if (FieldKeyOffsetPairDic.Count != 0)
            {
                errMsg = "At least one key value data field pair where defined with delimiter already set";
                return false;
            }

            // check if delim length is one charachter lagnth or "None"
            if (NewDelim != "None" && NewDelim.Length != 1)
            {
                errMsg = "Delimiter legal value is one charachter or \"None\" word";
                return false;
            }
            // check if there is already word defined contain the delimiter ("None" is no character)
            if (NewDelim != "None")
            {
                string msgSub;
                foreach (KeyValuePair<int, string> elem in WordOffsetPairDic)
                {
                    msgSub = elem.Value;
                    // A stored word containing the new delimiter would span a separator position,
                    // so the change is refused rather than leaving that word invalid.
                    if (msgSub.Contains(NewDelim))
                    {
                        errMsg = string.Format("At least one previous defined word offset (like - \"{0}\") contains the delimiter charachter \"{1}\"", msgSub, NewDelim);
                        return false;
                    }
                }
                foreach (KeyValuePair<int, string> elem in FieldWordOffsetPairDic)
                {
                    msgSub = elem.Value;
                    if (msgSub.Contains(NewDelim))
                    {
                        errMsg = string.Format("At least one previous defined word offset data field (like - \"{0}\") contains the delimiter charachter \"{1}\"", msgSub, NewDelim);
                        return false;
                    }
                }
            }
            // The delimiter is stored only after every check has passed, so a refused change
            // leaves the old one in force.
            inputNameDelim = NewDelim;
            return true;
        }


        /*
            Check if the given begin/end offsets overlap any entry already in the dictionary
         */
        private bool CheckOverllapedOffst(ref Dictionary<int, string> OffsetStringPairDic, int InOffstBgn, int InOffstEnd)
        {
            foreach (KeyValuePair<int, string> elem in OffsetStringPairDic)
            {
                // check overlapped
                if ((elem.Key <= InOffstBgn && InOffstBgn <= elem.Value.Length + elem.Key - 1) ||
                    (elem.Key <= InOffstEnd && InOffstEnd <= elem.Value.Length + elem.Key - 1) ||
                    (InOffstBgn <= elem.Key && InOffstEnd >= elem.Value.Length + elem.Key))
                {
                    return true;
                }
            }
            return false;
        }

        // check if for the given word and offset is legal i.e. does they don't overllap with delimiter
        public bool IsLegalOffstWordPair(int InOffst, string InWord, ref string errMsg)
        {
            // The end offset is inclusive. Example: offset 5 with "abc" ends at 7.
            int ActOffstEnd = InOffst + InWord.Length - 1;

            // A word may not contain the delimiter, since the delimiter only separates words.
            if (inputNameDelim != "None")
            {
                if (InWord.Contains(inputNameDelim))
                {
                    errMsg = string.Format("\"{0}\" contains delimiter charachter \"{1}\"", InWord, inputNameDelim);
                    return false;
                }
            }
            // A word must not overlap any main word, key or value. Field rules are not checked
            // here.
            if (CheckOverllapedOffst(ref WordOffsetPairDic, InOffst, ActOffstEnd) || CheckOverllapedOffst(ref KeyOffsetPairDic, InOffst, ActOffstEnd) || CheckOverllapedOffst(ref ValueOffsetPairDic, InOffst, ActOffstEnd))
            {
                errMsg = "Word is overlapped with prevoius defined rule";
                return false;
            }
            return true;
        }
        public bool AddOffstWordPair(int InOffst, string InWord, ref string errMsg)
        {
            // The dictionary entry and the display string are added together. Removal finds the
            // dictionary entry again from the offset in the string.
            if (IsLegalOffstWordPair(InOffst, InWord, ref errMsg))
            {
                // Adding insert key"InOffst" and value"InWord"
                WordOffsetPairDic.Add(InOffst, InWord);

                // save Display string for display list
                FinalStringList.Add(string.Format("OffsetValue={0}WordValue={1}", InOffst, InWord));
                return true;
            }
            return false;
        }

        /**
         * Name: AddOffstWordPairDataField
         * Desc: Add data filed saved with property name (string) to final string list (show in first list box)
         *       At this timeonly data field of word and offset with naming supoort (key and value support in different function)
         * Args: dataFieldName - string with field name 
         * Ret : boolean for errors i.e. overload of filed definition in file name
         */
        public bool AddOffstWordPairDataField(int InOffst, string InWord, string dataFieldName, ref string errMsg)
        {
            // check overllap
            int ActOffstEnd = InOffst + InWord.Length - 1;
            if (CheckOverllapedOffst(ref FieldWordOffsetPairDic, InOffst, ActOffstEnd) || CheckOverllapedOffst(ref FieldKeyOffsetPairDic, InOffst, ActOffstEnd) || CheckOverllapedOffst(ref FieldValueOffsetPairDic, InOffst, ActOffstEnd))
            {
                errMsg = "Field word is overlapped with prevoius defined rule";
                return false;
            }
            // A field word may not contain the delimiter either.
            if (inputNameDelim != "None" && InWord.Contains(inputNameDelim))
            {
                errMsg = string.Format("\"{0}\" contains delimiter charachter \"{1}\"", InWord, inputNameDelim);
                return false;
            }


            // Adding insert key"InOffst" and value"InWord"
            FieldWordOffsetPairDic.Add(InOffst, InWord);
            // save Display string for display list
            FieldFinalStringList.Add(string.Format("OffsetFieldValue={0}WordFieldValue={1}WordFieldName={2}", InOffst, InWord,dataFieldName));
            return true;
        }

        /*
            Parse World\Offset data field string 
         */
        public bool IsFieldWordOffsetPairStr(string ListStr)
        {
            string OfstHdr = "OffsetFieldValue=";
            string WordHdr = "WordFieldValue=";
            string WordFieldHdr = "WordFieldName=";
            int isWordStr = ListStr.IndexOf(WordHdr);
            int isOffsetStr = ListStr.IndexOf(OfstHdr);
            int isFieldStr = ListStr.IndexOf(WordFieldHdr);
            if (isWordStr == -1 || isOffsetStr == -1 || isFieldStr == -1)
            {
                return false;
            }
            return true;
        }

        /**
* Name: ParseFieldWordOffsetString
* Desc: Function parse field name (word)
*       At this timeonly data field of word and offset with support (key and value support in different function)
* Args: WordStr -  out put string for parse word
*       OfstStr -  out put string for parse offset
* Ret : 
*       dataFieldName - data field name parsed
* Ret : Boolean - success\error return value
*/
        public bool ParseFieldWordOffsetString(string ListStr, ref string WordStr, ref string OfstStr, ref string dataFieldName)
        {
            string OfstHdr = "OffsetFieldValue=";
            string WordHdr = "WordFieldValue=";
            string WordFieldHdr = "WordFieldName=";
            int isWordStr = ListStr.IndexOf(WordHdr);
            int isOffsetStr = ListStr.IndexOf(OfstHdr);
            int isFieldStr = ListStr.IndexOf(WordFieldHdr);
            if (isWordStr == -1 || isOffsetStr == -1 || isFieldStr == -1)
            {
                return false;
            }
            // extract the offset number
            OfstStr = ListStr.Substring(isOffsetStr + OfstHdr.Length, isWordStr - isOffsetStr - OfstHdr.Length);
            // extract the word
            WordStr = ListStr.Substring(isWordStr + WordHdr.Length, isFieldStr - isWordStr - WordHdr.Length);
            // The field name is last, so it runs to the end of the string.
            dataFieldName = ListStr.Substring(isFieldStr + WordFieldHdr.Length);
            return true;
        }

        // for all 4 parameters check if they are ok i.e. don't go over delimiter or overllap others
        // legal for the siutation: offset1 value1 < offset2  value2 --> offset1 < offset2
        public bool IsLegalKeyValuePair(int InKeyOffst, string InKey, int InValueOffst, string InVal, ref string errMsg)
        {
            // This is the inclusive end of the key. Example: key "id" at 0 ends at 1.
            int KeyActOffstEnd = InKeyOffst + InKey.Length - 1;

            // check if key preceed the value !!!
            if (InKeyOffst >= InValueOffst)
            {
                errMsg = "Key must precede value";
                return false;
            }
            // chcek if key and value don't overllap !
            if (KeyActOffstEnd > InValueOffst)
            {
                errMsg = string.Format("{0} is overlapped with {1}", InKey, InVal);
                return false;
            }
            // check If not key-value pair is in adjacent !!! 
            // the delimiter must be set before
            if (inputNameDelim != "None")
            {
                // The character right after the key must be the delimiter. Example: key "id" at 0
                // ends at 1, so index 2 must hold the delimiter. This indexes the stored file
                // name, so the key's end plus one must lie inside it.
                string delimPlace = inputFileName[KeyActOffstEnd + 1].ToString();
                if (delimPlace != inputNameDelim)
                {
                    errMsg = string.Format(" Delimiter \"{0}\" must devide between \"{1}\" word And \"{2}\"", inputNameDelim, InKey, InVal);
                    return false;
                }
                // With a delimiter, the value must start exactly two past the key's end. In the
                // example above, that is offset 3.
                if (KeyActOffstEnd + 1 + 1 != InValueOffst)
                {
                    errMsg = string.Format("\"{0}\" word is not followed by \"{1}\" word , key-value pair must be adjacent only the delimiter can divide between them.", InKey, InVal);
                    return false;
                }
            }
            else
            {
                // NO delimiter set for the system - key-value pair must be adjacent NO GAPS !!!
                if (KeyActOffstEnd + 1 != InValueOffst)
                {
                    errMsg = string.Format("\"{0}\" word is not followed by \"{1}\" word , key-value pair must be adjacent.", InKey, InVal);
                    return false;
                }
            }

            // check overllap by def
            if (CheckOverllapedOffst(ref WordOffsetPairDic, InKeyOffst, KeyActOffstEnd) || CheckOverllapedOffst(ref KeyOffsetPairDic, InKeyOffst, KeyActOffstEnd) || CheckOverllapedOffst(ref ValueOffsetPairDic, InKeyOffst, KeyActOffstEnd))
            {
                errMsg = "Key is overlapped with previous defined key/value or previous defined word offset";
                return false;
            }

            int ValueActOffstEnd = InValueOffst + InVal.Length - 1;
            if (CheckOverllapedOffst(ref WordOffsetPairDic, InValueOffst, ValueActOffstEnd) || CheckOverllapedOffst(ref KeyOffsetPairDic, InValueOffst, ValueActOffstEnd) || CheckOverllapedOffst(ref ValueOffsetPairDic, InValueOffst, ValueActOffstEnd))
            {
                errMsg = "Value is overlapped with previous defined key/value or previous defined word offset"; 
                return false;
            }
            return true;
        }
        public bool AddKeyValuePair(int InKeyOffst, string InKey, int InValueOffst, string InVal, ref string errMsg)
        {
            // All three dictionaries are updated only after the full check, so a refused pair
            // leaves no partial entries.
            if (IsLegalKeyValuePair(InKeyOffst, InKey, InValueOffst, InVal, ref errMsg))
            {
                // Adding insert key"InOffst" and value"InWord"
                KeyOffsetPairDic.Add(InKeyOffst, InKey);
                ValueOffsetPairDic.Add(InValueOffst, InVal);
                // This links the pair by offsets so the texts can be looked up again, as
                // GetKeyValuePairs does.
                KeyValuePair.Add(InKeyOffst, InValueOffst);

                // save Display string for display list
                FinalStringList.Add(string.Format("Details={0},{1}KeyValue={2}ValueValue={3}", InKeyOffst, InValueOffst, InKey, InVal));
                return true;
            }
            return false;
        }
        /**
         * Name: AddFieldKeyValuePair
         * Desc: Add key/value pairs in data field definition with property field name (string)
         * Args: strings, truned from parser to function
         * Ret : boolean for errors i.e. undelimiter with delimiter define, or key value overllap
         * Note: ALSO implamented here in this class 
         */
        public bool AddFieldKeyValuePair(int InKeyOffst, string InKey, int InValueOffst, string InVal, string FieldName, ref string errMsg)
        {
            // Same position rules as IsLegalKeyValuePair, repeated here for field pairs.
            int KeyActOffstEnd = InKeyOffst + InKey.Length - 1;
            // check if key preceed the value !!!
            if (InKeyOffst >= InValueOffst)
            {
                errMsg = "Key must precede value";
                return false;
            }
            // chcek if key and value don't overllap !
            if (KeyActOffstEnd > InValueOffst)
            {
                errMsg = string.Format("{0} is overlapped with {1}", InKey, InVal);
                return false;
            }
            // check If not key-value pair is in adjacent !!! - delimiter is NOT a gap !!! 
            if (inputNameDelim != "None")
            {
                string delimPlace = inputFileName[KeyActOffstEnd + 1].ToString();
                if (delimPlace != inputNameDelim)
                {
                    errMsg = string.Format(" Delimiter \"{0}\" must devide between \"{1}\" word and \"{2}\"", inputNameDelim, InKey, InVal);
                    return false;
                }
                if (KeyActOffstEnd + 1 + 1 != InValueOffst)
                {
                    errMsg = string.Format("\"{0}\" word is not followed by \"{1}\" word , key-value pair must be adjacent only the delimiter can divide between them.", InKey, InVal);
                    return false;
                }
            }
            else
            {
                // NO delimiter set for the system - key-value pair must be adjacent NO GAPS !!!
                if (KeyActOffstEnd + 1 != InValueOffst)
                {
                    errMsg = string.Format("\"{0}\" word is not followed by \"{1}\" word , key-value pair must be adjacent.", InKey, InVal);
                    return false;
                }
            }

            // check overllap by def
            // Check for word data field added
            if (CheckOverllapedOffst(ref FieldKeyOffsetPairDic, InKeyOffst, KeyActOffstEnd) || CheckOverllapedOffst(ref FieldValueOffsetPairDic, InKeyOffst, KeyActOffstEnd) || CheckOverllapedOffst(ref FieldWordOffsetPairDic, InKeyOffst, KeyActOffstEnd))
            {
                errMsg = "Key is overlapped with previous defined key/value";
                return false;
            }
            int ValueActOffstEnd = InValueOffst + InVal.Length - 1;
            // Cehck for word data field
            if (CheckOverllapedOffst(ref FieldKeyOffsetPairDic, InValueOffst, ValueActOffstEnd) || CheckOverllapedOffst(ref FieldValueOffsetPairDic, InValueOffst, ValueActOffstEnd) || CheckOverllapedOffst(ref FieldWordOffsetPairDic, InValueOffst, ValueActOffstEnd))
            {
                errMsg = "Value is overlapped with previous defined key/value";
                return false;
            }

            FieldKeyOffsetPairDic.Add(InKeyOffst, InKey);
            FieldValueOffsetPairDic.Add(InValueOffst, InVal);
            FieldKeyValuePair.Add(InKeyOffst, InValueOffst);

            // save Display string for display list
            FieldFinalStringList.Add(string.Format("Details={0},{1}KeyFieldValue={2}ValueFieldValue={3}WordFieldName={4}", InKeyOffst, InValueOffst, InKey, InVal, FieldName));
            return true;
        }

        public bool IsFieldKeyValuePairStr(string ListStr)
        {
            // parse and get the string 
            string DetailsHdr = "Details=";
            string KeyFieldHdr = "KeyFieldValue=";
            string ValueFieldHdr = "ValueFieldValue=";
            string WordFieldName = "WordFieldName=";
            int isDetailsStr = ListStr.IndexOf(DetailsHdr);
            int isKeyFieldStr = ListStr.IndexOf(KeyFieldHdr);
            int isValuelFieldStr = ListStr.IndexOf(ValueFieldHdr);
            int isWordFieldName = ListStr.IndexOf(WordFieldName);
            if (isDetailsStr == -1 || isKeyFieldStr == -1 || isValuelFieldStr == -1 || isWordFieldName == -1)
            {
                return false;
            }
            return true;
        }

        public bool ParseFieldKeyValueDetails(string ListStr, ref string KeyStr, ref string ValueStr, ref string KeyOfst, ref string ValueOfst, ref string FieldName)
        {
            // parse and get the string 
            string DetailsHdr = "Details=";
            string KeyFieldHdr = "KeyFieldValue=";
            string ValueFieldHdr = "ValueFieldValue=";
            string WordFieldName = "WordFieldName=";
            int isDetailsStr = ListStr.IndexOf(DetailsHdr);
            int isKeyFieldStr = ListStr.IndexOf(KeyFieldHdr);
            int isValuelFieldStr = ListStr.IndexOf(ValueFieldHdr);
            int isWordFieldName = ListStr.IndexOf(WordFieldName);
            if (isDetailsStr == -1 || isKeyFieldStr == -1 || isValuelFieldStr == -1 || isWordFieldName == -1)
            {
                return false;
            }
            // extract the key
            KeyStr = ListStr.Substring(isKeyFieldStr + KeyFieldHdr.Length, isValuelFieldStr - isKeyFieldStr - KeyFieldHdr.Length);
            // extract the value
            ValueStr = ListStr.Substring(isValuelFieldStr + ValueFieldHdr.Length, isWordFieldName - isValuelFieldStr - ValueFieldHdr.Length);
            // get field(property) name of data field
            FieldName = ListStr.Substring(isWordFieldName + WordFieldName.Length);
            // extract the key and value offsets
            string FieldDetails = ListStr.Substring(isDetailsStr + DetailsHdr.Length, isKeyFieldStr - isDetailsStr - DetailsHdr.Length);
            // offsets are kept in string format
            char[] delimAsInArray = { ',' };
            // The offsets are returned as text. Example: "0,3" gives "0" and "3".
            KeyOfst = FieldDetails.Split(delimAsInArray)[0];
            ValueOfst = FieldDetails.Split(delimAsInArray)[1];
            return true;
        }

        public bool IsKeyValuePairStr(string ListStr)
        {
            // parse and get the string 
            string DetailsHdr = "Details=";
            string KeyHdr = "KeyValue=";
            string ValueHdr = "ValueValue=";
            int isDetailsStr = ListStr.IndexOf(DetailsHdr);
            int isKeyStr = ListStr.IndexOf(KeyHdr);
            int isValuelStr = ListStr.IndexOf(ValueHdr);
            if (isDetailsStr == -1 || isKeyStr == -1 || isValuelStr == -1)
            {
                return false;
            }
            return true;
        }
        
        public bool ParseKeyValueDetails(string ListStr, ref string KeyStr, ref string ValueStr, ref string KeyOfst, ref string ValueOfst)
        {
            string DetailsHdr = "Details=";
            string KeyHdr = "KeyValue=";
            string ValueHdr = "ValueValue=";
            // parse and get the string 
            int isDetailsStr = ListStr.IndexOf(DetailsHdr);
            int iskeyStr = ListStr.IndexOf(KeyHdr);
            int isValuelStr = ListStr.IndexOf(ValueHdr);
            if (isDetailsStr == -1 || iskeyStr == -1 || isValuelStr == -1)
            {
                return false;
            }

            // extract key
            KeyStr = ListStr.Substring(iskeyStr + KeyHdr.Length, isValuelStr - iskeyStr - KeyHdr.Length);

            // extract value
            ValueStr = ListStr.Substring(isValuelStr + ValueHdr.Length);
          
            // extract the key and value offsets
            string FieldDetails = ListStr.Substring(isDetailsStr + DetailsHdr.Length, iskeyStr - isDetailsStr - DetailsHdr.Length);
            char[] delimAsInArray = { ',' };
            KeyOfst = FieldDetails.Split(delimAsInArray)[0];
            ValueOfst = FieldDetails.Split(delimAsInArray)[1];
            
            
            return true;
        }

        public bool ParseKeyValueString(string ListStr, ref string KeyStr, ref string ValueStr)
        {
            string DetailsHdr = "Details=";
            string KeyHdr = "KeyValue=";
            string ValueHdr = "ValueValue=";
            // parse and get the string 
            int isDetailsStr = ListStr.IndexOf(DetailsHdr);
            int iskeyStr = ListStr.IndexOf(KeyHdr);
            int isValuelStr = ListStr.IndexOf(ValueHdr);
            if (isDetailsStr == -1 || iskeyStr == -1 || isValuelStr == -1)
            {
                return false;
            }

            // extract key
            KeyStr = ListStr.Substring(iskeyStr + KeyHdr.Length, isValuelStr - iskeyStr - KeyHdr.Length);

            // extract value
            ValueStr = ListStr.Substring(isValuelStr + ValueHdr.Length);
            
            return true;
        }

        /**
 * Name: ParseFieldKeyValueString
 * Desc: Function parse field name key and value strings
 * Args: KeyStr -  out put string for parse key
 *       ValueStr -  out put string for parse value
 *       dataFieldName - data field name parsed
 * Ret : Boolean - success\error return value
 */
        public bool ParseFieldKeyValueString(string ListStr, ref string KeyStr, ref string ValueStr, ref string dataFieldName)
        {
            // parse and get the string 
            string DetailsHdr = "Details=";
            string KeyFieldHdr = "KeyFieldValue=";
            string ValueFieldHdr = "ValueFieldValue=";
            string WordFieldName = "WordFieldName=";
            int isDetailsStr = ListStr.IndexOf(DetailsHdr);
            int isKeyFieldStr = ListStr.IndexOf(KeyFieldHdr);
            // The value ends where "WordFieldName=" begins, since field strings carry the name
            // after the value.
            int isValuelFieldStr = ListStr.IndexOf(ValueFieldHdr);
            int isWordFieldName = ListStr.IndexOf(WordFieldName);
            if (isDetailsStr == -1 || isKeyFieldStr == -1 || isValuelFieldStr == -1 || isWordFieldName == -1)
            {
                return false;
            }
            // extract the key
            KeyStr = ListStr.Substring(isKeyFieldStr + KeyFieldHdr.Length, isValuelFieldStr - isKeyFieldStr - KeyFieldHdr.Length);
            // extract the value
            ValueStr = ListStr.Substring(isValuelFieldStr + ValueFieldHdr.Length, isWordFieldName - isValuelFieldStr  - ValueFieldHdr.Length);
            // get field(property) name of data field
            dataFieldName = ListStr.Substring(isWordFieldName + WordFieldName.Length);
            return true;
        }


        // Remove data field key/value pair definition from the structures
        private bool RemoveFieldKeyValuePair(string ListStr)
        {
            // parse and get the string 
            string DetailsHdr = "Details=";
            string KeyFieldHdr = "KeyFieldValue=";
            int isDetailsStr = ListStr.IndexOf(DetailsHdr);
            int isKeyFieldStr = ListStr.IndexOf(KeyFieldHdr);
            if (isDetailsStr == -1 || isKeyFieldStr == -1)
            {
                return false;
            }
            // extract the key and valus offsets
            string FieldDetails = ListStr.Substring(isDetailsStr + DetailsHdr.Length, isKeyFieldStr - isDetailsStr - DetailsHdr.Length);

            // convert string offsets to numbers 
            char[] delimAsInArray =  {','};
            // Convert.ToInt32 throws on text that is not a number, so only strings built by the
            // add methods should reach here.
            int keyOffst = Convert.ToInt32(FieldDetails.Split(delimAsInArray)[0]);
            int valueOffst = Convert.ToInt32(FieldDetails.Split(delimAsInArray)[1]);
            // Remove the pairs from structurs
            FieldKeyOffsetPairDic.Remove(keyOffst);
            FieldValueOffsetPairDic.Remove(valueOffst);
            FieldKeyValuePair.Remove(keyOffst);
            return true;
        }

        /*
            Remove Key/Value pairs definition from the strig if it exsit in definitions object
        */
        private bool RemoveKeyValuePair(string ListStr)
        {
            // parse and get the string 
            string DetailsHdr = "Details=";
            string KeyHdr = "KeyValue=";
            int isDetailsStr = ListStr.IndexOf(DetailsHdr);
            int isKeyFieldStr = ListStr.IndexOf(KeyHdr);
            if (isDetailsStr == -1 || isKeyFieldStr == -1)
            {
                return false;
            }
            // extract the key and valus offsets
            string FieldDetails = ListStr.Substring(isDetailsStr + DetailsHdr.Length, isKeyFieldStr - isDetailsStr - DetailsHdr.Length);
            // convert string offsets to numbers 
            char[] delimAsInArray = { ',' };
            int keyOffst = Convert.ToInt32(FieldDetails.Split(delimAsInArray)[0]);
            int valueOffst = Convert.ToInt32(FieldDetails.Split(delimAsInArray)[1]);

            // Remove the pairs from structurs
            KeyOffsetPairDic.Remove(keyOffst);
            ValueOffsetPairDic.Remove(valueOffst);
            KeyValuePair.Remove(keyOffst);
            return true;
        }


        // for debug
        private void GetKeyValuePairs(List<string> keyValues)
        {
            string msg;
            foreach (KeyValuePair<int, int> elem in KeyValuePair)
            {
                // Rebuilds the same format that AddKeyValuePair writes, from the dictionaries
                // rather than the display list.
                msg = string.Format("Details={0},{1}KeyValue={2}ValueValue={3}", elem.Key, elem.Value, KeyOffsetPairDic[elem.Key], ValueOffsetPairDic[elem.Value]);
                keyValues.Add(msg);
            }
        }
        
        /**
         * Word offset pair support - functions 
         */
        public bool IsWordOffsetPairStr(string ListStr)
        {
            string WordHdr = "WordValue=";
            string OfstHdr = "OffsetValue=";
            int isWordStr = ListStr.IndexOf(WordHdr);
            int isOffsetStr = ListStr.IndexOf(OfstHdr);
            if (isWordStr == -1 || isOffsetStr == -1)
            {
                return false;
            }
            return true;
        }

        public bool ParseWordOffsetString(string ListStr, ref string WordStr, ref string OfstStr)
        {
            string WordHdr = "WordValue=";
            string OfstHdr = "OffsetValue=";
            int isWordStr = ListStr.IndexOf(WordHdr);
            int isOffsetStr = ListStr.IndexOf(OfstHdr);
            if (isWordStr == -1 || isOffsetStr == -1)
            {
                return false;
            }
            // extract the offset number
            OfstStr = ListStr.Substring(isOffsetStr + OfstHdr.Length, isWordStr - isOffsetStr - OfstHdr.Length);

            // extract the word
            WordStr = ListStr.Substring(isWordStr + WordHdr.Length);
            return true;
        }
        
        /// <summary>
        /// Only the offset is parsed, since the word dictionary is keyed by offset alone.
        /// </summary>
        private bool  RemoveWordOffsetPair(string ListStr)
        {
            // parse and get the string 
            int isWordStr = ListStr.IndexOf("WordValue=");
            int isOffsetStr = ListStr.IndexOf("OffsetValue=");
            if (isWordStr == -1 || isOffsetStr == -1)
            {
                return false;
            }
            // extract the offset number
            string str = ListStr.Substring(isOffsetStr + "OffsetValue=".Length, isWordStr - isOffsetStr - "OffsetValue=".Length);
            // convert it to number and remove from dictionary
            WordOffsetPairDic.Remove(Convert.ToInt32(str));
            return true;
        }

        // for clarification & debug
        private void GetWordOffsetPairs(List<string> WordOffsets)
        {
            string msg;
            foreach (KeyValuePair<int, string> elem in WordOffsetPairDic)
            {
                // save Display string for display list
                msg = string.Format("OffsetValue={0}WordValue={1}", elem.Key, elem.Value);
                WordOffsets.Add(msg);
            }
        }

        // call from external class to load away structure - good for UNDO and Data revive
        public void GetFinalStringList(List<string> OutList)
        {
            // The caller's list is cleared first, so it ends up an exact copy and later edits to
            // it do not reach this object.
            OutList.Clear();
            foreach (string local in FinalStringList)
            {
                OutList.Add(local);
            }
        }

        // to get the second data filed fo word\offsets and key\values field
        public void GetFieldsFinalStringList(List<string> OutList)
        {
            OutList.Clear();
            foreach (string local in FieldFinalStringList )
            {
                OutList.Add(local);
            }
        }

        // Swap items
        public void FinalStringListSwapItems(int IndxA, int IndxB)
        {
            // Nothing happens unless both indices are below Count. Only the display order changes;
            // the dictionaries are not reordered.
            if ((IndxA < FinalStringList.Count) && (IndxB < FinalStringList.Count))
            {
                // swap items
                string tmp = FinalStringList[IndxA];
                FinalStringList[IndxA] = FinalStringList[IndxB];
                FinalStringList[IndxB] = tmp;
            }
        }
        // Remove apearance of field offset and word
        private bool RemoveFieldWordOffsetPair(string ListStr)
        {
            // parse and get the string 
            int isWordStr = ListStr.IndexOf("WordFieldValue=");
            int isOffsetStr = ListStr.IndexOf("OffsetFieldValue=");
            int isFieldStr = ListStr.IndexOf("WordFieldName=");
            if (isWordStr == -1 || isOffsetStr == -1 || isFieldStr == -1)
            {
                return false;
            }
            // extract the offset number
            string str = ListStr.Substring(isOffsetStr + "OffsetFieldValue=".Length, isWordStr - isOffsetStr - "OffsetFieldValue=".Length);
            // convert it to number and remove from dictionary
            FieldWordOffsetPairDic.Remove(Convert.ToInt32(str));
            return true;
        }

        /// <summary>
        /// The display string is removed first and then parsed to drop the matching dictionary
        /// entries. If Indx is not below Count, FinalStr stays empty, neither test matches, and
        /// nothing changes.
        /// </summary>
        public void FinalStringListRemoveItem(int Indx)
        {
            string FinalStr = "";
            if (Indx < FinalStringList.Count)
            {
                FinalStr = FinalStringList[Indx];
                FinalStringList.RemoveAt(Indx);
            }
            // The word and key/value headers differ, so at most one of these tests matches a
            // string written by this class.
            if (IsWordOffsetPairStr(FinalStr))
            {
                // Remove apear on structure
                RemoveWordOffsetPair(FinalStr);
                return;
            }
            else if (IsKeyValuePairStr(FinalStr))
            {
                // Remove apear on structure
                RemoveKeyValuePair(FinalStr);
                return;
            }
        }

        // remove fields
        public void FieldFinalStringListRemoveItem(int Indx)
        {
            string FinalStr = "";
            if (Indx < FieldFinalStringList.Count)
            {
                FinalStr = FieldFinalStringList[Indx];
                FieldFinalStringList.RemoveAt(Indx);
            }
            // Same removal pattern as the main list. Field words and field pairs are told apart by
            // their distinct headers.
            if (IsFieldWordOffsetPairStr(FinalStr))
            {
                // Remove apear on structure
                RemoveFieldWordOffsetPair(FinalStr);
                return;
            }
            else if (IsFieldKeyValuePairStr(FinalStr))
            {
                // Remove apear on structure
                RemoveFieldKeyValuePair(FinalStr);
                return;
            }
        }

        // clear all data
        private void ClearAllData()
        {
            // Word Offst
            WordOffsetPairDic.Clear();
            // Key Value Pait
            KeyOffsetPairDic.Clear();
            ValueOffsetPairDic.Clear();
            KeyValuePair.Clear();
            // ListBox datasource - info will return from Dicts
            FinalStringList.Clear();
            // reset delimiter and file name
            inputNameDelim = inputFileName = "None";

            // Clear fileds data structures - words offsets pairs and key value pairs
            // Word Offst
            FieldWordOffsetPairDic.Clear();
            // Key Value Pait
            FieldKeyOffsetPairDic.Clear();
            FieldValueOffsetPairDic.Clear();
            FieldKeyValuePair.Clear();
            // ListBox datasource - info will return from Dicts
            FieldFinalStringList.Clear();
        }

        /**
         * Name: HaveId
         * Desc: Check if there is any word offset or key/value pair defined
         * Args: - None 
         * Ret : **Boolean** - found file name identification attributes
         */
        public bool HaveId()
        {
            // Check if any word\kay-value offset
            if (FinalStringList.Count != 0)
            {
                return true;
            }
            return false;
        }
    }
}
