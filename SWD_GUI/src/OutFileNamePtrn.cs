/*
 * Collects rules that pick pieces out of an input file name by character offset: single words,
 * key/value pairs and time format entries. Each word or pair is checked against the input
 * delimiter, illegal file name characters and every offset range already taken. It is then stored
 * in offset-keyed dictionaries, which serve those checks, and encoded as a text entry in an
 * ordered list. The list can be reordered, edited or trimmed; removing an entry by index parses
 * its text back to drop the matching dictionary entries, and entries of no known form go to a
 * trash list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace SWD_GUI
{
    public class OutFileNamePtrn
    {
        private Dictionary<int, string> WordOffsetPairDic;
        private Dictionary<int, string> KeyOffsetPairDic;
        private Dictionary<int, string> ValueOffsetPairDic;
        /// <summary>
        /// Maps a key's start offset to its value's start offset; removal keeps it in step with the
        /// key and value dictionaries.
        /// </summary>
        private Dictionary<int, int> KeyValuePair;
        /// <summary>
        /// Ordered encoded entries; the Is* and Parse* methods below read back the text forms
        /// written by the Add methods.
        /// </summary>
        private List<string> FinalStringList;
        /// <summary>
        /// Holds entries removed by index that matched none of the word, key/value or time forms,
        /// until ClearFinalStringListTrash is called.
        /// </summary>
        private List<string> FinalStringListTrash;
        private string inputNameDelim;
        private string inputFileName;
        private string outputNameDelim;
        private string outputNamePrefix;
        private string outputNameSuffix;
        private string timeFormatStr;

        public string OutputNamePrefix
        {
            get { return outputNamePrefix; }
            set { outputNamePrefix = value; }
        }


        public string OutputNameSuffix
        {
            get { return outputNameSuffix; }
            set { outputNameSuffix = value; }
        }

        public OutFileNamePtrn(string InputFileName)
        {
            WordOffsetPairDic = new Dictionary<int, string>();
            KeyOffsetPairDic = new Dictionary<int, string>();
            ValueOffsetPairDic = new Dictionary<int, string>();
            KeyValuePair = new Dictionary<int, int>();
            FinalStringList = new List<string>();
            FinalStringListTrash = new List<string>();

            // "None" marks an unset delimiter or time format; the delimiter checks below compare
            // against this exact text.
            timeFormatStr = inputNameDelim = outputNameDelim = "None";
            inputFileName = InputFileName;

            outputNamePrefix = string.Empty;
            outputNameSuffix = string.Empty;
        }
        public OutFileNamePtrn(OutFileNamePtrn inPtrn)
        {
            OutFileNamePtrnCommit(inPtrn);
        }

        /// <summary>
        /// New collections are built from the source's contents, so later adds or removals on
        /// either instance do not reach the other; the copy constructor fills every field this way
        /// too.
        /// </summary>
        public void OutFileNamePtrnCommit(OutFileNamePtrn inPtrn)
        {
            WordOffsetPairDic = new Dictionary<int, string>(inPtrn.WordOffsetPairDic);
            KeyOffsetPairDic = new Dictionary<int, string>(inPtrn.KeyOffsetPairDic);
            ValueOffsetPairDic = new Dictionary<int, string>(inPtrn.ValueOffsetPairDic);
            KeyValuePair = new Dictionary<int, int>(inPtrn.KeyValuePair);
            FinalStringList = new List<string>(inPtrn.FinalStringList);
            FinalStringListTrash = new List<string>(inPtrn.FinalStringListTrash);

            inputNameDelim = inPtrn.inputNameDelim;
            inputFileName = inPtrn.inputFileName;
            outputNameDelim = inPtrn.outputNameDelim;
            timeFormatStr = inPtrn.timeFormatStr;

            outputNamePrefix = inPtrn.outputNamePrefix;
            outputNameSuffix = inPtrn.outputNameSuffix;
        }

        public string TimeFormatStr
        {
            get { return timeFormatStr; }
            set { timeFormatStr = value; }
        }

        public string OutputNameDelim
        {
            get { return outputNameDelim; }
        }
        public string InputFileName
        {
            get { return inputFileName; }
            set { inputFileName = value; } // No error checking

        }
        public string InputNameDelim
        {
            get { return inputNameDelim; }
        }
        /// <summary>
        /// Once a key/value pair exists, the delimiter stays as it is, because pairs were accepted
        /// by an adjacency rule that depends on it. A new delimiter must be "None" or a single
        /// character, and it must not occur in any word already defined.
        /// </summary>
        public bool InFileNameSetDelim(string NewDelim, ref string errMsg)
        {
            if(KeyOffsetPairDic.Count != 0)
            {
                errMsg = "Changing delimeter is not allowed.\nAt least one key value pair where defined with delimiter already set";
                return false;
            }
            if (NewDelim != "None" && NewDelim.Length != 1 )
            {
                errMsg = "Delimiter legal value is one charachter or \"None\" Word";
                return false;
            }

            foreach (KeyValuePair<int, string > pWord in WordOffsetPairDic)
            {
                if(NewDelim != "None" && pWord.Value.Contains(NewDelim))
                {
                    errMsg = string.Format("At least one previous defined word offset (like - \"{0}\") contains the delimiter charachter \"{1}\"", pWord.Value, NewDelim);
                    return false;
                }
            }
            inputNameDelim = NewDelim;
            return true;
        }

        /// <summary>
        /// Only the length is checked here; the output delimiter is not tested against any stored
        /// word.
        /// </summary>
        public bool OutFileNameSetDelim(string NewDelim, ref string errMsg)
        {
            if (NewDelim.Length != 1 && NewDelim != "None")
            {
                errMsg = "Delimiter should only be one charachter only";
                return false;
            }
            outputNameDelim = NewDelim;

            return true;
        }
        /// <summary>
        /// Each stored entry covers offsets Key through Key+Length-1. The new span overlaps when
        /// its start or end falls inside that range or when it encloses the range. For a stored
        /// "AB" at 3 (offsets 3 to 4), a new span 2 to 5 fails both inside tests but matches the
        /// third, since 2 &lt;= 3 and 5 &gt;= 5. The ref parameter is only read.
        /// </summary>
        private bool CheckOverllapedOffst(ref  Dictionary<int, string> OffsetStringPairDic, int InOffstBgn, int InOffstEnd)
        {
            foreach (KeyValuePair<int, string> p in OffsetStringPairDic)
            {
                if ((p.Key <= InOffstBgn && InOffstBgn <= p.Value.Length + p.Key - 1) ||
                     (p.Key <= InOffstEnd && InOffstEnd <= p.Value.Length + p.Key - 1) ||
                     (InOffstBgn <= p.Key && InOffstEnd >= p.Value.Length + p.Key)) // Wrap around case
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsLegalOffstWordPair(int InOffst, string InWord, ref string errMsg)
        {
            // Last offset the word covers; "ABC" at offset 4 ends at 6.
            int InOffstEnd = InOffst + InWord.Length - 1;
            
            if (inputNameDelim != "None" && InWord.Contains(inputNameDelim))
            {
                errMsg = string.Format( "\"{0}\" Contains delimiter charachter \"{1}\"", InWord, inputNameDelim);
                return false;
            }
            // The word must stay clear of every stored word, key and value range; the offset is
            // not checked against the input name's length.
            if (CheckOverllapedOffst(ref WordOffsetPairDic, InOffst, InOffstEnd) ||
                CheckOverllapedOffst(ref KeyOffsetPairDic, InOffst, InOffstEnd) ||
                CheckOverllapedOffst(ref ValueOffsetPairDic, InOffst, InOffstEnd))
            {
                errMsg = "Word is overlapped with prevoius defined rule";
                return false;
            }

            if (InWord.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                errMsg = "Selected word contains at least one illegal file name charachter.";
                return false;
            }


            return true;
        }
        public bool AddOffstWordPair(int InOffst, string InWord, ref string errMsg)
        {

            if (!IsLegalOffstWordPair(InOffst, InWord, ref errMsg))
            {
                return false;
            }

            // For a non-empty word, the overlap check above prevents reuse of a stored offset,
            // which Dictionary.Add would reject with an exception.
            WordOffsetPairDic.Add(InOffst, InWord);
            // Encoded as "OffsetValue=4WordValue=ABC" for offset 4 and word "ABC".
            FinalStringList.Add(string.Format("OffsetValue={0}WordValue={1}", InOffst, InWord));
            return true;
        }
        /// <summary>
        /// With a delimiter, the character just after the key in the input name must be that
        /// delimiter, and the value must start one past it; without one, the value starts right
        /// after the key. For input name "ID_42" with delimiter "_", key "ID" at 0 ends at 1,
        /// position 2 holds "_", and so the value must start at 3.
        /// </summary>
        public bool IsLegalKeyValuePair(int InKeyOffst, string InKey, int InValueOffst, string InVal, ref string errMsg)
        {
            int KeyOffstEnd = InKeyOffst + InKey.Length - 1;

            // These two checks reject a value that starts at or before the key, or inside the
            // key's span, before any character of the input name is read.
            if (InKeyOffst >= InValueOffst)
            {
                errMsg = "Key must precede value";
                return false;
            }
            if (KeyOffstEnd >= InValueOffst)
            {
                errMsg = string.Format("{0} is overlapped with {1}", InKey, InVal);
                return false;
            }
            if(inputNameDelim != "None" )
            {
                if (inputFileName[KeyOffstEnd + 1].ToString() != inputNameDelim)
                {
                    errMsg = string.Format(" Delimiter \"{0}\" must devide between \"{1}\" word and \"{2}\"", inputNameDelim,InKey, InVal);
                    return false;
                }
                else if (KeyOffstEnd + 2 != InValueOffst  )
                {
                    errMsg = string.Format("\"{0}\" Word is not followed by \"{1}\" word , key-value pair must be adjacent only the delimiter can divide between them.",InKey, InVal);
                    return false;
                }
            }
            else if(KeyOffstEnd + 1 != InValueOffst)
            {
                errMsg = string.Format("\"{0}\" Word is not followed by \"{1}\" word , key-value pair must be adjacent.", InKey, InVal);
                return false;
            }
            // Key and value are each checked against every stored range, but only the value is
            // tested for illegal file name characters.
            if (CheckOverllapedOffst(ref  WordOffsetPairDic, InKeyOffst, KeyOffstEnd) ||
                 CheckOverllapedOffst(ref  KeyOffsetPairDic, InKeyOffst, KeyOffstEnd) ||
                 CheckOverllapedOffst(ref  ValueOffsetPairDic, InKeyOffst, KeyOffstEnd))
            {
                errMsg = "Key is overlapped with previous defined key/value or  previous defined word offset";
                return false;

            }

            int ValueOffstEnd = InValueOffst + InVal.Length - 1;

            if (CheckOverllapedOffst(ref  WordOffsetPairDic, InValueOffst, ValueOffstEnd) ||
                 CheckOverllapedOffst(ref  KeyOffsetPairDic, InValueOffst, ValueOffstEnd) ||
                 CheckOverllapedOffst(ref  ValueOffsetPairDic, InValueOffst, ValueOffstEnd))
            {
                errMsg = "Value is overlapped with previous defined key/value or  previous defined word offset";
                return false;
            }
            if(InVal.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                errMsg = "Value word contains at least one illegal file name charachter.";
                return false;
            }

                return true;
        }
        public bool AddKeyValuePair(int InKeyOffst, string InKey, int InValueOffst, string InVal, ref string errMsg)
        {
            if(!IsLegalKeyValuePair(InKeyOffst, InKey, InValueOffst, InVal, ref errMsg))
            {
                return false;
            }
            
            // All three dictionaries are keyed by start offset, so a later removal needs the two
            // offsets kept in the list entry.
            KeyOffsetPairDic.Add(InKeyOffst, InKey);
            ValueOffsetPairDic.Add(InValueOffst, InVal);
            KeyValuePair.Add(InKeyOffst, InValueOffst);

            // Encoded as "Details=0,3KeyValue=IDValueValue=42" for key "ID" at 0 and value "42" at
            // 3.
            FinalStringList.Add(string.Format("Details={0},{1}KeyValue={2}ValueValue={3}", InKeyOffst, InValueOffst, InKey, InVal)); // In order to minimize the parsing process 
            return true;
        }

        /// <summary>
        /// Only appends an entry; the format is not validated and TimeFormatStr is left unchanged.
        /// </summary>
        public bool AddTimeFormatToList(string InTimeFormat)
        {
            FinalStringList.Add(string.Format("TimeFormat={0}", InTimeFormat));
            return true;
        }
         /// <summary>
         /// True whenever the marker appears anywhere in the text.
         /// </summary>
         public bool IsTimeFormatStr(string ListStr)
        {
            string TimeStr = "TimeFormat=";
            int TimeStrOfst = ListStr.IndexOf(TimeStr);
            if (TimeStrOfst == -1)
            {
                return false;
            }

            return true;
        }

        public bool ParseTimeFormatStr(string ListStr,ref string TimeFrmt)
        {
            string TimeStr = "TimeFormat=";
            int TimeStrOfst = ListStr.IndexOf(TimeStr);
            if (TimeStrOfst == -1)
            {
                return false;
            }
            // Everything after the marker, to the end of the text, is the format.
            TimeFrmt = ListStr.Substring(TimeStrOfst + TimeStr.Length  );

            return true;
        }

        /// <summary>
        /// An entry counts as a key/value pair only when all three markers are present.
        /// </summary>
        public bool IsKeyValuePairStr(string ListStr)
        {
            string DetailStr = "Details=";
            string KeyStr = "KeyValue=";
            string ValueStr = "ValueValue=";

            int Det_Ofst = ListStr.IndexOf(DetailStr);
            int Key_Ofst = ListStr.IndexOf(KeyStr);
            int Val_Ofst = ListStr.IndexOf(ValueStr);

            if (Det_Ofst == -1 || Key_Ofst == -1 || Val_Ofst == -1)
            {
                return false;
            }
            return true;
    }

        public bool ParseKeyValueDetails(string ListStr, ref string KeyStr, ref string ValueStr, ref string KeyOfst, ref string ValueOfst)
        {
            string DetailStr = "Details=";
            string Key_Str = "KeyValue=";
            string Value_Str = "ValueValue=";

            int Det_Ofst = ListStr.IndexOf(DetailStr);
            int key_Str_Ofst = ListStr.IndexOf(Key_Str);
            int value_Str_Ofst = ListStr.IndexOf(Value_Str);

            if (Det_Ofst == -1 || key_Str_Ofst == -1 || value_Str_Ofst == -1)
            {
                return false;
            }
            // Each field is the text between one marker and the next. For
            // "Details=0,3KeyValue=IDValueValue=42" the key is "ID", the value is "42", and the
            // details "0,3" split on the comma into key offset "0" and value offset "3". Markers
            // are found by their first occurrence.
            KeyStr = ListStr.Substring(key_Str_Ofst + Key_Str.Length, value_Str_Ofst - key_Str_Ofst - Key_Str.Length);
            ValueStr = ListStr.Substring(value_Str_Ofst + Value_Str.Length);
            string Details = ListStr.Substring(Det_Ofst + DetailStr.Length, key_Str_Ofst - Det_Ofst - DetailStr.Length);
            KeyOfst = Details.Split(new char[] { ',' })[0];    // No try catch wraper well written string must be given
            ValueOfst = Details.Split(new char[] { ',' })[1];


            return true;
        }

        public bool ParseKeyValueString(string ListStr, ref string KeyStr, ref string ValueStr)
        {
            string DetailStr = "Details=";
            string Key_Str = "KeyValue=";
            string Value_Str = "ValueValue=";

            int Det_Ofst = ListStr.IndexOf(DetailStr);
            int key_Str_Ofst = ListStr.IndexOf(Key_Str);
            int value_Str_Ofst = ListStr.IndexOf(Value_Str);

            if (Det_Ofst == -1 || key_Str_Ofst == -1 || value_Str_Ofst == -1)
            {
                return false;
            }
            // Same slicing as ParseKeyValueDetails, without the offsets.
            KeyStr = ListStr.Substring(key_Str_Ofst + Key_Str.Length, value_Str_Ofst - key_Str_Ofst - Key_Str.Length);
            ValueStr = ListStr.Substring(value_Str_Ofst + Value_Str.Length);

            return true;
        }

        private bool RemoveKeyValuePair(string ListStr)
        {
            string DetailStr = "Details=";
            string Key_Str = "KeyValue=";

            int Det_Ofst = ListStr.IndexOf(DetailStr);
            int key_Str_Ofst = ListStr.IndexOf(Key_Str);
            if (Det_Ofst == -1 || key_Str_Ofst == -1 )
            {
                return false;
            }
            string Details = ListStr.Substring(Det_Ofst + DetailStr.Length, key_Str_Ofst - Det_Ofst - DetailStr.Length);
            // These are the dictionary keys written by AddKeyValuePair: the value dictionary is
            // keyed by the value offset, the other two by the key offset.
            int Fkey = Convert.ToInt32(Details.Split(new char[] { ',' })[0]);    // No try catch wraper well written string must be given
            int Fvalue = Convert.ToInt32(Details.Split(new char[] { ',' })[1]);

            KeyOffsetPairDic.Remove(Fkey);
            ValueOffsetPairDic.Remove(Fvalue);
            KeyValuePair.Remove(Fkey);

            return true;
        }

        public bool IsWordOffsetPairStr(string ListStr)
        {
            string WordStr = "WordValue=";
            string OfstStr = "OffsetValue=";

            int word_Ofst = ListStr.IndexOf(WordStr);
            int ofst_Ofst = ListStr.IndexOf(OfstStr);

            if (word_Ofst == -1 || ofst_Ofst == -1)
            {
                return false;
            }

            return true;
        }

        public bool ParseWordOffsetString(string ListStr, ref string WordStr, ref string OfstStr)
        {
            string Word_Str = "WordValue=";
            string Offset_Str = "OffsetValue=";

            int word_Str_Ofst = ListStr.IndexOf(Word_Str);
            int offset_Str_Ofst = ListStr.IndexOf(Offset_Str);

            if (word_Str_Ofst == -1 || offset_Str_Ofst == -1)
            {
                return false;
            }
            // The offset text lies between "OffsetValue=" and "WordValue=", so the offset marker
            // must come first; "OffsetValue=4WordValue=ABC" gives "4" and "ABC".
            OfstStr = ListStr.Substring(offset_Str_Ofst + Offset_Str.Length, word_Str_Ofst - offset_Str_Ofst - Offset_Str.Length);
            WordStr = ListStr.Substring(word_Str_Ofst + Word_Str.Length);

            return true;
        }

        private bool RemoveWordOffsetPair(string ListStr)
        {
            string WordStr = "WordValue=";
            string OfstStr = "OffsetValue=";

            int word_Ofst = ListStr.IndexOf(WordStr);
            int ofst_Ofst = ListStr.IndexOf(OfstStr);

            if (word_Ofst == -1 || ofst_Ofst == -1)
            {
                return false;
            }
            string WordOfstStr = ListStr.Substring(ofst_Ofst + OfstStr.Length, word_Ofst - ofst_Ofst - OfstStr.Length);
            // Only the word dictionary is touched; FinalStringListRemoveItemAtIndx has already
            // taken the entry out of the list.
            WordOffsetPairDic.Remove(Convert.ToInt32(WordOfstStr));

            return true;
        }

        public void GetFinalStringList( List<string> OutList )
        {
            // Replaces the caller's list contents with a copy of the entries, so edits to OutList
            // do not change this pattern.
            OutList.Clear();
            foreach(string pStr in FinalStringList)
            {
                OutList.Add(pStr);
            }
        }

        public void FinalStringListSwapItems(int IndxA, int IndxB)
        {
            // An index at or past Count leaves the list unchanged.
            if(IndxA < FinalStringList.Count && IndxB < FinalStringList.Count)
            {
                string Str = FinalStringList[IndxA];
                FinalStringList[IndxA] = FinalStringList[IndxB];
                FinalStringList[IndxB] = Str;
            }
        }
        public void FinalStringListRemoveItemAtIndx(int Indx)
        {
            // An index at or past Count leaves this empty, and empty text matches none of the
            // forms tested below.
            string RemndItemStr = "";
            if (Indx < FinalStringList.Count)
            {
                // Get the string so the proper  dictionary item(s) can be removed
                RemndItemStr = FinalStringList[Indx];
                FinalStringList.RemoveAt(Indx);
            }
            // The word form is tested first, then key/value. Time format entries need no further
            // work. Anything else, such as text added through AddToFinalStringList, is kept in the
            // trash list.
            if (IsWordOffsetPairStr(RemndItemStr))
            {
                RemoveWordOffsetPair(RemndItemStr);
            } 
            else if (IsKeyValuePairStr(RemndItemStr))
            {
                RemoveKeyValuePair(RemndItemStr);
            }
            else if (!IsTimeFormatStr(RemndItemStr))
            {
                FinalStringListTrash.Add(RemndItemStr);
            }
        }

        /// <summary>
        /// Appends to WordsList without clearing either list; returns false, adding nothing, when
        /// the trash is empty.
        /// </summary>
        public bool GetFinalStringListTrash(List<string> WordsList)
        {
            if(FinalStringListTrash.Count == 0)
            {
                return false;
            }
            foreach (string WrdStr in FinalStringListTrash )
            {
                WordsList.Add(WrdStr);
            }
            return true;
        }
        public void ClearFinalStringListTrash()
        {
            FinalStringListTrash.Clear();
        }

        /// <summary>
        /// Adds the text as it is, without validation and without touching the offset dictionaries.
        /// </summary>
        public void AddToFinalStringList(string Str)
        {
            FinalStringList.Add(Str);
        }

        /// <summary>
        /// Removes the first equal entry from the list only; the offset dictionaries keep any
        /// ranges it stood for.
        /// </summary>
        internal void FinalStringListRemoveItem(string finalListString)
        {
            FinalStringList.Remove(finalListString);
        }
        public void ReplaceInFinalStringList(string finalListStringOld, string finalListStringNew)
        {
            // The old entry must be present, since IndexOf returns -1 otherwise and Insert rejects
            // that index. Inserting first pushes the old entry to Indx + 1, so removing there
            // leaves the new entry in its place.
            int Indx = FinalStringList.IndexOf(finalListStringOld);
            FinalStringList.Insert(Indx, finalListStringNew);
            FinalStringList.RemoveAt(Indx + 1);
        }
    }


}
