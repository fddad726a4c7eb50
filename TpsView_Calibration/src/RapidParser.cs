/*
 * Turns RAPID-style program text into CommandItem objects by checking each cut instruction against
 * a list of CommandFormat definitions. The formats come from an XML resource, where each
 * instruction description yields two formats, or from AddCommandFormats, and both append to the
 * same cmdFmtList. ParseMultiCmdLines splits the text into lines, skips '!' comment lines and
 * joins statements that run over several lines up to ';'. It hands each statement to
 * ParseCommandLine, which matches the arguments to the format's parameter order through the assign
 * helpers. dataStructList is filled by PrepareParameterListStr and read back by
 * PostAdjustParameterItem within the same ParseCommandLine call, while errorLineList gathers the
 * line numbers that failed. FillArgIndexCollect reads the formats already loaded and publishes,
 * for each one, where every ArgNames value sits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace TpsView_Calibration
{
	/// <summary>
	/// A command line and parameter syntax analyze tool.
	/// </summary>
	internal class RapidParser
	{
	    #region Members
	    /// <summary>
	    /// Stands in for each top-level [...] group while the parameter text is split on commas, so
	    /// commas inside a group do not split it; PostAdjustParameterItem swaps the stored groups
	    /// back in the same order.
	    /// </summary>
	    private const string uniqueTempName = "__UniqueTempName";
	    /// <summary>
	    /// Line separator member.
	    /// </summary>
		private string lineSeparator;
		/// <summary>
		/// CommandFormat collection member.
		/// </summary>
		private ArrayList cmdFmtList;
		/// <summary>
		/// CommandItem collection member.
		/// </summary>
		private ArrayList itemList;
		/// <summary>
		/// Regular expression object to check command name in command line.
		/// </summary>
		private Regex cmdNameReg;
		/// <summary>
		/// Error lines member.
		/// </summary>
		private ArrayList errorLineList;
        /// <summary>
        /// Keeping all of the error details.
        /// </summary>
        private Errors errorDescription = Errors.Undefined;

        /// <summary>
        /// Recording all of the data structs RAPID data type. Ex: [x, y, z, ...], [rx, ry, rz, rw]
        /// </summary>
        private List<string> dataStructList;

        #endregion

        #region Properties
        /// <summary>
        /// Get command parse error description.
        /// </summary>
        public Errors GetErrorDescription
        {
            get { return errorDescription; }
            set { errorDescription = value; }
        }

        /// <summary>
		/// Get parse error line list.
		/// </summary>
		public ArrayList ERRORLINES
		{
			// Returns the live list itself; every parse entry point clears it first, so it only
			// holds failures from the most recent call.
			get{ return errorLineList; }
		}

		/// <summary>
		/// Get command items total number.
		/// </summary>
		public int CmdItemNum
		{
			// Counts loaded command formats, not parsed command items.
			get{ return cmdFmtList.Count; }
		}

		/// <summary>
		/// Get command format item list for externeal file to use.
		/// </summary>
		public ArrayList CMDFMTLIST
		{
			get{ return cmdFmtList; }
		}
		#endregion

		#region Methods
		#region Public Methods
		/// <summary>
		/// Constructor method of RapidParser class.
		/// </summary>
		public RapidParser()
		{
			cmdFmtList = new ArrayList();
			itemList = new ArrayList();
			errorLineList = new ArrayList();
            dataStructList = new List<string>();

			// Group 1 is the first run of non-whitespace (the command name) and group 2 is
			// everything from the next non-whitespace character on, e.g. "  CutHexL 1, p10" gives
			// "CutHexL" and "1, p10"; a line with a name and no argument text does not match.
			cmdNameReg = new Regex(@"^\s*([^\s]+)\s+([^\s]+.*)");							
							
			// Regex.Split treats this value as a regular expression pattern, so SetLineSeparator
			// callers pass a pattern rather than a literal.
			lineSeparator = "\r\n";
		}

		/// <summary>
		/// Release all of the resources.
		/// </summary>
		public void Dispose()
		{
            // The lists are emptied, not discarded, so the object can be reused; until formats are
            // loaded again CmdItemNum is 0 and ParseMultiCmdLines returns false.
            cmdFmtList.Clear();
		    itemList.Clear();
		    errorLineList.Clear();
            dataStructList.Clear();
		}

        /// <summary>
        /// Filling argIndexCollect in SDKWrapper from all of the parsing data.
        /// </summary>
        public void FillArgIndexCollect()
        {
            // Must run after the formats are loaded, since each row is computed from cmdFmtList as
            // it stands at the time of the call.
            List<int[]> lsList = new List<int[]>();
            // Each row holds one index for every ArgNames value before End_define. Row i belongs
            // to cmdFmtList[i], so the rows follow the format list order.
            int c = (int)ArgNames.End_define;
            for (int i = 0, j = cmdFmtList.Count; i < j; i++)
            {
                int[] intArray = new int[c];
                CommandFormat cf = cmdFmtList[i] as CommandFormat;

                for (int k = 0; k < c; k++)
                {
                    ArgNames arg = (ArgNames)k;
                    // Arguments missing from the format get -1 in the Wrist and non-wrist-cut
                    // paths; e.g. for the CutHexL format built in AddCommandFormats, ToPoint maps
                    // to 1 and Speed to 5.
                    intArray[k] = _GetArgIndex(cf, arg);
                }
                lsList.Add(intArray);
            }
            // Replaces the whole table in SDKWrapper; nothing is merged with an earlier table.
            SDKWrapper.ArgIndexCollect = lsList;
        }
        /// <summary>
        /// Get the parameter index of an argument in a command format.
        /// </summary>
        /// <param name="cf"></param>
        /// <param name="arg"></param>
        /// <returns></returns>
        private int _GetArgIndex(CommandFormat cf, ArgNames arg)
        {
            // iCt is the zero-based position in PARAMLIST, so the first parameter whose name
            // matches gives the returned index.
            int index = -1;
            int iCt = 0;

            // Any command name ending in either wrist-cut circle name takes this branch, not only
            // exact matches.
            if (cf.cmdName.EndsWith(CutShapes.WristCutCircleJ.ToString()) ||
                cf.cmdName.EndsWith(CutShapes.WristCutCircleL.ToString()))
            {
                if (arg.ToString() == ArgNames.Wrist.ToString())
                {
                    foreach (ParamFormat pf in cf.PARAMLIST)
                    {
                        // Wrist is matched by prefix, ignoring case, so the first parameter whose
                        // name begins with "wrist" gives the index.
                        if (pf.paramName.ToLower().StartsWith(arg.ToString().ToLower()))
                        {
                            index = iCt;
                            break;
                        }
                        iCt++;
                    }
                }
                else
                {
                    foreach (ParamFormat pf in cf.PARAMLIST)
                    {
                        // All other arguments need the whole name to match, ignoring case.
                        if (pf.paramName.ToLower().Equals(arg.ToString().ToLower()))
                        {
                            index = iCt;
                            break;
                        }
                        iCt++;
                    }

                    if (arg.ToString() == ArgNames.FrcL.ToString() || arg.ToString() == ArgNames.Ilc.ToString() ||
                        arg.ToString() == ArgNames.Offset.ToString() || arg.ToString() == ArgNames.Tool.ToString() ||
                        arg.ToString() == ArgNames.WObj.ToString())
                    {
                        // For these five arguments the position found above is reduced by two
                        // before it is returned.
                        index -= 2;
                    }
                }
            }
            else
            {
                // Formats outside the wrist-cut branch never report a Wrist position.
                if (arg.ToString() == ArgNames.Wrist.ToString())
                    return -1; // Not found

                foreach (ParamFormat pf in cf.PARAMLIST)
                {
                    if (pf.paramName.ToLower().Equals(arg.ToString().ToLower()))
                    {
                        index = iCt;
                        break;
                    }
                    iCt++;
                }
            }

            return index;
        }

		/// <summary>
		/// Set line separator method, default is "\r\n".
		/// </summary>
		/// <param name="separator">Input separator pattern used in regular expression. For example: "\r\n". </param>
		public void SetLineSeparator(string separator)
		{
			// A null or empty value is ignored and the previous separator stays in effect.
			if(separator != null && separator.Length != 0)
				lineSeparator = separator;
		}

		/// <summary>
		/// Parse command information from extern xml file.
		/// </summary>
		/// <param name="fileName">Xml file path.</param>
		/// <param name="jCmd">Cut J command.</param>
		public bool ParseCmdFormatFromXML(string fileName, string jCmd)
		{
		    bool bRet = false;

            // Reads from the resource loader, not straight from the file system, and appends to
            // cmdFmtList, so calling this twice adds every format again.
            bRet = LoadCmdFromXMLRes(fileName, jCmd);

		    if (!bRet)
            {
                // Only the failure case sets the error code; a successful load leaves any earlier
                // code in place.
                errorDescription = Errors.CmdParseFailed;
            }
		    return bRet;
		}

        /// <summary>
        /// Adding commands format for only robotControl or training process needed.
        /// </summary>
        public void AddCommandFormats()
        {
            // CutHexL
            CommandFormat cf = new CommandFormat(CutShapes.CutHexL.ToString());

            // Parameters are added in order, and that order decides which mandatory value is
            // matched to which position in ParseCommandLine and which index FillArgIndexCollect
            // reports.
            ParamFormat pf1 = new ParamFormat("num", ArgNames.FeatureId.ToString(), false);
            cf.AddParam(ref pf1);

            ParamFormat pf2 = new ParamFormat("robtarget", ArgNames.ToPoint.ToString(), false);
            cf.AddParam(ref pf2);

            ParamFormat pf3 = new ParamFormat("pos", ArgNames.RefVectX.ToString(), true);
            cf.AddParam(ref pf3);

            ParamFormat pf4 = new ParamFormat("pos", ArgNames.RefVectZ.ToString(), true);
            cf.AddParam(ref pf4);

            ParamFormat pf5 = new ParamFormat("switch", ArgNames.NoAlign.ToString(), true);
            cf.AddParam(ref pf5);

            ParamFormat pf6 = new ParamFormat("speeddata", ArgNames.Speed.ToString(), false);
            cf.AddParam(ref pf6);

            ParamFormat pf7 = new ParamFormat("num", ArgNames.Y.ToString(), false);
            cf.AddParam(ref pf7);

            ParamFormat pf8 = new ParamFormat("num", ArgNames.Radius.ToString(), false);
            cf.AddParam(ref pf8);

            ParamFormat pf9 = new ParamFormat("cutdata", ArgNames.CutParam.ToString(), false);
            cf.AddParam(ref pf9);

            ParamFormat pf10 = new ParamFormat("shapepardata", ArgNames.ShapeParam.ToString(), false);
            cf.AddParam(ref pf10);

            ParamFormat pf11 = new ParamFormat("fricdata", ArgNames.FrcL.ToString(), true);
            // prefixType is copied into each ParamItem built from this format by the assign
            // helpers.
            pf11.prefixType = "PERS";
            cf.AddParam(ref pf11);

            ParamFormat pf12 = new ParamFormat("switch", ArgNames.Ilc.ToString(), true);
            cf.AddParam(ref pf12);

            ParamFormat pf13 = new ParamFormat("ShapeOffsetData", ArgNames.Offset.ToString(), true);
            cf.AddParam(ref pf13);

            ParamFormat pf14 = new ParamFormat("num", ArgNames.RetractDist.ToString(), true);
            cf.AddParam(ref pf14);

            ParamFormat pf15 = new ParamFormat("tooldata", ArgNames.Tool.ToString(), false);
            pf15.prefixType = "PERS";
            cf.AddParam(ref pf15);

            ParamFormat pf16 = new ParamFormat("wobjdata", ArgNames.WObj.ToString(), true);
            pf16.prefixType = "PERS";
            cf.AddParam(ref pf16);

            ParamFormat pf17 = new ParamFormat("string", ArgNames.FeatureName.ToString(), true);
            cf.AddParam(ref pf17);

            // No duplicate check is made: if a format of the same name is already loaded,
            // ParseCommandLine keeps using the first one in the list.
            cmdFmtList.Add(cf);






            // CutCircleL
            CommandFormat cf2 = new CommandFormat(CutShapes.CutCircleL.ToString());

            // Same layout as CutHexL except that Y and Radius are replaced by a single Diameter
            // value.
            ParamFormat pf21 = new ParamFormat("num", ArgNames.FeatureId.ToString(), false);
            cf2.AddParam(ref pf21);

            ParamFormat pf22 = new ParamFormat("robtarget", ArgNames.ToPoint.ToString(), false);
            cf2.AddParam(ref pf22);

            ParamFormat pf23 = new ParamFormat("pos", ArgNames.RefVectX.ToString(), true);
            cf2.AddParam(ref pf23);

            ParamFormat pf24 = new ParamFormat("pos", ArgNames.RefVectZ.ToString(), true);
            cf2.AddParam(ref pf24);

            ParamFormat pf25 = new ParamFormat("switch", ArgNames.NoAlign.ToString(), true);
            cf2.AddParam(ref pf25);

            ParamFormat pf26 = new ParamFormat("speeddata", ArgNames.Speed.ToString(), false);
            cf2.AddParam(ref pf26);

            ParamFormat pf27 = new ParamFormat("num", ArgNames.Diameter.ToString(), false);
            cf2.AddParam(ref pf27);

            ParamFormat pf28 = new ParamFormat("cutdata", ArgNames.CutParam.ToString(), false);
            cf2.AddParam(ref pf28);

            ParamFormat pf29 = new ParamFormat("shapepardata", ArgNames.ShapeParam.ToString(), false);
            cf2.AddParam(ref pf29);

            ParamFormat pf210 = new ParamFormat("fricdata", ArgNames.FrcL.ToString(), true);
            pf210.prefixType = "PERS";
            cf2.AddParam(ref pf210);

            ParamFormat pf211 = new ParamFormat("switch", ArgNames.Ilc.ToString(), true);
            cf2.AddParam(ref pf211);

            ParamFormat pf212 = new ParamFormat("ShapeOffsetData", ArgNames.Offset.ToString(), true);
            cf2.AddParam(ref pf212);

            ParamFormat pf213 = new ParamFormat("num", ArgNames.RetractDist.ToString(), true);
            cf2.AddParam(ref pf213);

            ParamFormat pf214 = new ParamFormat("tooldata", ArgNames.Tool.ToString(), false);
            pf214.prefixType = "PERS";
            cf2.AddParam(ref pf214);

            ParamFormat pf215 = new ParamFormat("wobjdata", ArgNames.WObj.ToString(), true);
            pf215.prefixType = "PERS";
            cf2.AddParam(ref pf215);

            ParamFormat pf216 = new ParamFormat("string", ArgNames.FeatureName.ToString(), true);
            cf2.AddParam(ref pf216);

            cmdFmtList.Add(cf2);







            // CutRectL
            CommandFormat cf3 = new CommandFormat(CutShapes.CutRectL.ToString());

            // Same layout as CutHexL with an extra X value placed before Y and Radius.
            ParamFormat pf31 = new ParamFormat("num", ArgNames.FeatureId.ToString(), false);
            cf3.AddParam(ref pf31);

            ParamFormat pf32 = new ParamFormat("robtarget", ArgNames.ToPoint.ToString(), false);
            cf3.AddParam(ref pf32);

            ParamFormat pf33 = new ParamFormat("pos", ArgNames.RefVectX.ToString(), true);
            cf3.AddParam(ref pf33);

            ParamFormat pf34 = new ParamFormat("pos", ArgNames.RefVectZ.ToString(), true);
            cf3.AddParam(ref pf34);

            ParamFormat pf35 = new ParamFormat("switch", ArgNames.NoAlign.ToString(), true);
            cf3.AddParam(ref pf35);

            ParamFormat pf36 = new ParamFormat("speeddata", ArgNames.Speed.ToString(), false);
            cf3.AddParam(ref pf36);
            
            ParamFormat pf37 = new ParamFormat("num", ArgNames.X.ToString(), false);
            cf3.AddParam(ref pf37);

            ParamFormat pf38 = new ParamFormat("num", ArgNames.Y.ToString(), false);
            cf3.AddParam(ref pf38);

            ParamFormat pf39 = new ParamFormat("num", ArgNames.Radius.ToString(), false);
            cf3.AddParam(ref pf39);

            ParamFormat pf310 = new ParamFormat("cutdata", ArgNames.CutParam.ToString(), false);
            cf3.AddParam(ref pf310);

            ParamFormat pf311 = new ParamFormat("shapepardata", ArgNames.ShapeParam.ToString(), false);
            cf3.AddParam(ref pf311);

            ParamFormat pf312 = new ParamFormat("fricdata", ArgNames.FrcL.ToString(), true);
            pf312.prefixType = "PERS";
            cf3.AddParam(ref pf312);

            ParamFormat pf313 = new ParamFormat("switch", ArgNames.Ilc.ToString(), true);
            cf3.AddParam(ref pf313);

            ParamFormat pf314 = new ParamFormat("ShapeOffsetData", ArgNames.Offset.ToString(), true);
            cf3.AddParam(ref pf314);

            ParamFormat pf315 = new ParamFormat("num", ArgNames.RetractDist.ToString(), true);
            cf3.AddParam(ref pf315);

            ParamFormat pf316 = new ParamFormat("tooldata", ArgNames.Tool.ToString(), false);
            pf316.prefixType = "PERS";
            cf3.AddParam(ref pf316);

            ParamFormat pf317 = new ParamFormat("wobjdata", ArgNames.WObj.ToString(), true);
            pf317.prefixType = "PERS";
            cf3.AddParam(ref pf317);

            ParamFormat pf318 = new ParamFormat("string", ArgNames.FeatureName.ToString(), true);
            cf3.AddParam(ref pf318);

            cmdFmtList.Add(cf3);






            // CutSlotL
            CommandFormat cf4 = new CommandFormat(CutShapes.CutSlotL.ToString());

            // Like CutRectL but with no Radius, so CutParam follows directly after Y.
            ParamFormat pf41 = new ParamFormat("num", ArgNames.FeatureId.ToString(), false);
            cf4.AddParam(ref pf41);

            ParamFormat pf42 = new ParamFormat("robtarget", ArgNames.ToPoint.ToString(), false);
            cf4.AddParam(ref pf42);

            ParamFormat pf43 = new ParamFormat("pos", ArgNames.RefVectX.ToString(), true);
            cf4.AddParam(ref pf43);

            ParamFormat pf44 = new ParamFormat("pos", ArgNames.RefVectZ.ToString(), true);
            cf4.AddParam(ref pf44);

            ParamFormat pf45 = new ParamFormat("switch", ArgNames.NoAlign.ToString(), true);
            cf4.AddParam(ref pf45);

            ParamFormat pf46 = new ParamFormat("speeddata", ArgNames.Speed.ToString(), false);
            cf4.AddParam(ref pf46);

            ParamFormat pf47 = new ParamFormat("num", ArgNames.X.ToString(), false);
            cf4.AddParam(ref pf47);

            ParamFormat pf48 = new ParamFormat("num", ArgNames.Y.ToString(), false);
            cf4.AddParam(ref pf48);
            
            ParamFormat pf49 = new ParamFormat("cutdata", ArgNames.CutParam.ToString(), false);
            cf4.AddParam(ref pf49);

            ParamFormat pf410 = new ParamFormat("shapepardata", ArgNames.ShapeParam.ToString(), false);
            cf4.AddParam(ref pf410);

            ParamFormat pf411 = new ParamFormat("fricdata", ArgNames.FrcL.ToString(), true);
            pf411.prefixType = "PERS";
            cf4.AddParam(ref pf411);

            ParamFormat pf412 = new ParamFormat("switch", ArgNames.Ilc.ToString(), true);
            cf4.AddParam(ref pf412);

            ParamFormat pf413 = new ParamFormat("ShapeOffsetData", ArgNames.Offset.ToString(), true);
            cf4.AddParam(ref pf413);

            ParamFormat pf414 = new ParamFormat("num", ArgNames.RetractDist.ToString(), true);
            cf4.AddParam(ref pf414);

            ParamFormat pf415 = new ParamFormat("tooldata", ArgNames.Tool.ToString(), false);
            pf415.prefixType = "PERS";
            cf4.AddParam(ref pf415);

            ParamFormat pf416 = new ParamFormat("wobjdata", ArgNames.WObj.ToString(), true);
            pf416.prefixType = "PERS";
            cf4.AddParam(ref pf416);

            ParamFormat pf417 = new ParamFormat("string", ArgNames.FeatureName.ToString(), true);
            cf4.AddParam(ref pf417);

            cmdFmtList.Add(cf4);
        }

        /// <summary>
        /// Parse multi-lines program file in RAPID programming language that contains cut functions.
        /// </summary>
        /// <param name="multiCmdLines">RAPID program lines.</param>
        /// <param name="parseParamFlag">Flag for parsing parameters.</param>
        /// <param name="cmdItemArray">Output command items.</param>
        /// <returns>Return true when the file or lines are valid. Otherwise return false.</returns>
		public bool ParseMultiCmdLines(string multiCmdLines, bool parseParamFlag, out CommandItem[] cmdItemArray)
		{
			// The output and both result lists are reset first, so nothing carries over from an
			// earlier call.
			cmdItemArray = null;
			errorLineList.Clear();
			itemList.Clear();

			// This early exit leaves errorDescription unchanged and the output array null.
			if(multiCmdLines == null || multiCmdLines.Length == 0 || cmdFmtList.Count == 0)
			{
				return false;
			}

            // A line whose first non-blank character is '!' is skipped, but it still counts toward
            // lineCount, so reported line numbers stay true to the source text.
            Regex regularExpress = new Regex(@"^\s*!");

            // Builds an alternation such as "^\s*(CutHexL|CutCircleL)\s+" from the loaded names;
            // the names go in unescaped, so any regex characters in a name are treated as regex.
            string cmdRegString = @"^\s*(";
		    int i = 0;

            CommandFormat[] cmdArray = (CommandFormat[])cmdFmtList.ToArray(typeof(CommandFormat));
		    foreach (CommandFormat cf in cmdArray)
		    {
		        if(i > 0)
                    cmdRegString += "|";
                
                cmdRegString += cf.cmdName;
                ++i;
		    }
            cmdRegString += @")\s+";

            // Used on each ';'-separated piece to decide whether it starts a known command, which
            // must be followed by whitespace.
            Regex cmdListReg = new Regex(cmdRegString);


            // Match command till including ';'
            Regex cmdEndConReg = new Regex(@"^\s*;");
            // Match command till before ';'
            Regex cmdEndReg = new Regex(@";\s*$");

			int lineCount = 0;
			int tmpCount = 0;
			int singleLineCount = 0;
			bool mergeFlag = false;
			string totalCmdLine = null;
			CommandItem cItem = null;
			// lineCount is 1-based and tmpCount keeps the number of the line where a pending
			// multi-line command began.
			string[] multiLines = Regex.Split(multiCmdLines, lineSeparator);

            try
		    {
                foreach (string str in multiLines)
                {
                    lineCount++;
                    if (!mergeFlag)
                    {
                        tmpCount = lineCount;
                    }

                    if (regularExpress.IsMatch(str))
                    {
                        continue; // Escape to comments.
                    }
                    
                    // A line that starts with ';' ends the pending statement; if parsing it fails,
                    // the rest of this line is skipped and the pending text is kept.
                    if (cmdEndConReg.IsMatch(str)) // Parse single std line for merged.
                    {
                        if (totalCmdLine != null)
                        {
                            if (ParseCommandLine(totalCmdLine, tmpCount, parseParamFlag, out cItem))
                            {
                                itemList.Add(cItem);
                                totalCmdLine = null;
                            }
                            else 
                                continue;
                        }
                        mergeFlag = false;
                    }

                    // True when the line ends with ';', in which case the last split piece is
                    // empty or only whitespace.
                    bool isLastSubLine = cmdEndReg.IsMatch(str);

                    singleLineCount = 0;
                    // E.g. "CutHexL 1, p1; CutCircleL 2, p2;" splits into three pieces: two
                    // commands and a trailing empty string that matches nothing.
                    foreach (string subStr in str.Split(';'))
                    {
                        singleLineCount++;
                        if (mergeFlag)
                        {
                            // Pieces are joined with no separator. For "CutHexL 1, p10," followed
                            // by "  v100, 5;" the merged text is "CutHexL 1, p10,  v100, 5",
                            // parsed with tmpCount as 1.
                            totalCmdLine += subStr;
                            // Parsing is attempted only when a ';' followed this piece on the
                            // line. If it fails, mergeFlag stays set and the next lines keep being
                            // added to the same text.
                            if ((singleLineCount != str.Split(';').Length || isLastSubLine) &&
                                ParseCommandLine(totalCmdLine, tmpCount, parseParamFlag, out cItem))
                            {
                                itemList.Add(cItem);
                                totalCmdLine = null;
                                mergeFlag = false;
                            }
                        }
                        else if (cmdListReg.IsMatch(subStr))
                        {
                            totalCmdLine = subStr;
                            // The last piece of a line with no closing ';' starts a merge; any
                            // other piece is parsed on its own, and if that fails the piece is
                            // dropped.
                            if (singleLineCount == str.Split(';').Length && !cmdEndReg.IsMatch(str))
                                mergeFlag = true;
                            else
                            {
                                if (ParseCommandLine(totalCmdLine, tmpCount, parseParamFlag, out cItem))
                                {
                                    itemList.Add(cItem);
                                    totalCmdLine = null;
                                }
                            }
                        }
                        
                    }
                }
		    }
            catch (SystemException)
            {
                // The items parsed so far stay in itemList, but the output array stays null.
                FPDebug.WriteToLog("SystemException with ParseMultiCmdLines", DebugLevel.General);
                errorDescription = Errors.ShapeParseFailed;
                return false;
            }
            // Returns true even when some statements failed; callers find those through
            // ERRORLINES.
            cmdItemArray = (CommandItem[])itemList.ToArray(typeof(CommandItem));
			return true;
		}

        /// <summary>
        /// Parse a single command line in RAPID language that contains cut functions.
        /// </summary>
        /// <param name="cmdFullLine">Command information like parameter list.</param>
        /// <param name="cmdItem">Output command item.</param>
        /// <returns>Return true when the command or lines are valid. Otherwise return false.</returns>
		public bool ParseSingleCmdLine(string cmdFullLine, out CommandItem cmdItem)
		{
			errorLineList.Clear();
            // Trailing whitespace and semicolons are removed so the argument text has no ';'; the
            // line index is always 0 and parameters are always parsed.
            string cmdFullLine2 = cmdFullLine.TrimEnd(new char[] { ' ', '\t', '\r', '\n', ';' });
			return ParseCommandLine(cmdFullLine2, 0, true, out cmdItem);
		}

        /// <summary>
        /// Parse a single command line in RAPID language that cotains cut functions.
        /// </summary>
        /// <param name="cmdName">Command name.</param>
        /// <param name="fullParam">Parameter list in string type.</param>
        /// <param name="cmdItem">Output command item.</param>
        /// <returns>Return true when the command or lines are valid. Otherwise return false.</returns>
		public bool ParseSingleCmdLine(string cmdName, string fullParam, out CommandItem cmdItem)
		{
			errorLineList.Clear();
            // Joins the name and arguments with one space so that cmdNameReg can split them again.
            string singleCmdLine = cmdName + " " + fullParam.TrimEnd(new char[] { ' ', '\t', '\r', '\n', ';' });
			return ParseCommandLine(singleCmdLine, 0, true, out cmdItem);
		}
        #endregion

        #region Private Methods
        /// <summary>
        /// Parse message items including '[' or ']' char.
        /// </summary>
        /// <param name="orgParamListStr">Original parameter list string.</param>
        /// <param name="newParamListStr">Converted parameter list string to process.</param>
        /// <returns>Return true when success to convert.</returns>
        private bool PrepareParameterListStr(string orgParamListStr, out string newParamListStr)
        {
            string regStart = @"\[";
            string regEnd = @"\]";
            newParamListStr = string.Empty;
            // Cleared on every call, so it only ever holds the groups of the line being parsed
            // now.
            dataStructList.Clear();

            // With no '[' the text passes through unchanged and dataStructList stays empty.
            if (!Regex.IsMatch(orgParamListStr, regStart))
            {
                newParamListStr = orgParamListStr;
                return true;
            }

            List<int> lWordPb = new List<int>();
            List<int> lWordPe = new List<int>();
            // lWordPb and lWordPe hold the positions of every '[' and every ']', in order.
            MatchCollection mcWordPb = Regex.Matches(orgParamListStr, regStart);
            foreach (Match m in mcWordPb)
            {
                lWordPb.Add(m.Index);
            }

            MatchCollection mcWordPe = Regex.Matches(orgParamListStr, regEnd);
            foreach (Match m in mcWordPe)
            {
                lWordPe.Add(m.Index);
            }

            // Not match
            if (lWordPb.Count != lWordPe.Count || lWordPb[0] > lWordPe[0])
            {
                // Unequal counts, or a ']' before the first '[', cannot be paired and the line is
                // rejected.
                return false;
            }

            // Adding last one of index for boundary processing.
            lWordPb.Add(orgParamListStr.Length);
            // Adding the text length to both lists gives a sentinel, so lWordPb[i+1] exists for
            // the last real ']'.
            lWordPe.Add(orgParamListStr.Length);

            int nSize = lWordPb.Count;
            int nPrePos = 0;
            StringBuilder sb = new StringBuilder(orgParamListStr.Length);
            for (int i = 0; i < nSize - 1; i++)
            {
                // A group closes at ']' number i once the next '[' comes after it, so nested
                // brackets stay in one group. For "[[1,2],[3,4]]" the positions are '[' 0,1,7 and
                // ']' 5,11,12, and only i=2 qualifies, which yields the whole string.
                if (lWordPe[i] < lWordPb[i+1])
                {
                    if (nPrePos == 0)
                    {
                        if (lWordPb[nPrePos] > 0)
                        {
                            // The first group also brings along any text before its '['.
                            sb = sb.Append(orgParamListStr.Substring(0, lWordPb[nPrePos]));
                        }
                        sb = sb.Append(uniqueTempName);
                    }
                    else
                    {
                        // Later groups bring along the text between the previous group's ']' and
                        // this group's '['.
                        int nTemp = lWordPe[nPrePos-1] + 1;
                        int nLen = lWordPb[nPrePos] - nTemp;
                        sb = sb.Append(orgParamListStr.Substring(nTemp, nLen));
                        sb = sb.Append(uniqueTempName);
                    }

                    // Storing RAPID list value.
                    dataStructList.Add(orgParamListStr.Substring(lWordPb[nPrePos], lWordPe[i] - lWordPb[nPrePos] + 1));

                    // Next for-loop search start
                    nPrePos = i+1;
                }
            }
            // Any text after the last ']' is appended. For "p10, [1,0,0], v100, [0,0,1]" there is
            // none, and the result is "p10, __UniqueTempName, v100, __UniqueTempName".
            if (lWordPe[nSize - 2] < lWordPe[nSize - 1] - 1)
            {
                sb = sb.Append(orgParamListStr.Substring(lWordPe[nSize - 2] + 1));
            }
            // This is only reached once the groups are stored in dataStructList in the order they
            // appear in the text.
            newParamListStr = sb.ToString();
            return true;
        }

        /// <summary>
        /// Adjusting parameter item because converted. 
        /// </summary>
        /// <param name="cmdItem">Parameter input data structure. </param>
        private void PostAdjustParameterItem(ref CommandItem cmdItem)
        {
            // Nothing was replaced for this line, so the values already hold the original text.
            if (dataStructList.Count == 0)
            {
                return;
            }

            int nPre = 0;
            // Parameters are added in text order, so the nth placeholder matches the nth stored
            // group; null entries stand for omitted parameters and are skipped.
            foreach (ParamItem item in cmdItem.ParamArray)
            {
                if (item != null && string.Compare(item.Value, uniqueTempName) == 0)
                {
                    item.Value = dataStructList[nPre++];
                }
            }
        }

        /// <summary>
        /// Parse one command full line in RAPID language.
        /// </summary>
        /// <param name="cmdLine">Command line in RAPID language.</param>
        /// <param name="lineIndex">Line index in previous program file.</param>
        /// <param name="cmdItem">Out parameter, output command item.</param>
        /// <returns>Return true when command is valid.</returns>
		private bool ParseCommandLine(string cmdLine,int lineIndex, bool parseParamFlag, out CommandItem cmdItem)
		{
			cmdItem = null;
			// The name and the argument text are split here; an unknown name is only rejected
			// after the parseParamFlag check below.
			Match m = cmdNameReg.Match(cmdLine);
            
			if(m.Success && m.Groups.Count == 3)
			{
				cmdItem = new CommandItem();
				cmdItem.CommandName = m.Groups[1].Value;
				// An empty char array makes TrimEnd remove trailing whitespace.
				cmdItem.FullParamStr = m.Groups[2].Value.TrimEnd(new char[]{});
				cmdItem.LineIndex = lineIndex;

                // Any '(' or ')' in the argument text rejects the line and records its index;
                // errorDescription is left alone.
                if (IsInputFunction(cmdItem.FullParamStr))
                {
                    FPDebug.WriteToLog("Not recognized line: " + lineIndex.ToString(), DebugLevel.CutCommandParse);
                    errorLineList.Add(lineIndex);
                    cmdItem.Dispose();
                    // No need to set the error to "errorDescription", because maybe some lines are set.
                    return false;
                }
				
				// Without parameter parsing the item holds only the name, the raw argument text
				// and the line index, and the name is not checked against the formats.
				if(!parseParamFlag)
				{
					return true;
				}
			
				CommandFormat cFormat = null;
				// The name is matched exactly and with case; the first format with that name wins.
				foreach(object obj in cmdFmtList)
				{
					CommandFormat cf = obj as CommandFormat;
					if(cf.cmdName.Equals(cmdItem.CommandName))
					{
						cFormat = cf;
						break;
					}
				}

				// An unknown name returns false without adding the line to errorLineList.
				if(cFormat == null) 
					return false;

                string newStrParas;
			    // Replaces bracket groups with the placeholder so that the comma split below keeps
			    // each group whole.
			    if (!PrepareParameterListStr(cmdItem.FullParamStr, out newStrParas))
			    {
			        FPDebug.WriteToLog(GRM.TpsRM.GetString("TXT_ERRORTYPE_PGMLINES") + ": " + lineIndex.ToString(), DebugLevel.CutCommandParse);
                    errorLineList.Add(lineIndex);
                    cmdItem.Dispose();
			        return false;
			    }

				// Called once for each line before the assign helpers take parameters from this
				// format one at a time through GetNextParam, so the format object holds the
				// current parse position.
				cFormat.StartGetParam();
                // Each comma-separated piece is either one positional value or a piece carrying
                // '\' optional arguments.
                foreach (string st in newStrParas.Split(','))
				{
					string sParam = st.Trim();
					
					// E.g. "v100\FrcL:=fr1" splits into "v100" and "FrcL:=fr1", and "\NoAlign"
					// splits into "" and "NoAlign".
					if(Regex.IsMatch(sParam,@"\\")) // Same line contains others parameters.
					{
						// Check the first character be '\'.
						bool hasBackSlash = sParam.StartsWith(@"\");
						bool isFirst = true;

                        // Split the parameter values at each '\'.
						string[] strArray = Regex.Split(sParam,@"\\");
                        foreach (string sTemp in strArray)
						{
							// Only the empty first piece produced by a leading '\' is skipped.
							if(!isFirst || !hasBackSlash || sTemp.Length > 0)
							{
								if(isFirst)
								{
									isFirst = false;
                                    if (!hasBackSlash)
                                    {
                                        // Text before the first '\' is a positional value for the
                                        // next mandatory parameter.
                                        if (!AssignMustNeedParam(sTemp.Trim(), ref cFormat, ref cmdItem))
                                        {
                                            FPDebug.WriteToLog(GRM.TpsRM.GetString("TXT_ERRORTYPE_PGMLINES") + ": " + lineIndex.ToString(), DebugLevel.CutCommandParse);
                                            errorLineList.Add(lineIndex);
                                            cmdItem.Dispose();
                                            return false;
                                        }
                                        continue;
                                    }
								}

                                // Separate the name/value pair by ':='.
								string[] optionParam = Regex.Split(@"" + sTemp + "",@":=");
								bool success = false;
								// With no ":=" the piece is a bare switch and its value is null.
								if(optionParam.Length == 1)
								{
									success = AssignOptionalParam(optionParam[0].Trim(), null, ref cFormat, ref cmdItem);
								}
								else
								{
									success = AssignOptionalParam(optionParam[0].Trim(), optionParam[1].Trim(), ref cFormat, ref cmdItem);
								}

								if(!success)
								{
                                    FPDebug.WriteToLog(GRM.TpsRM.GetString("TXT_ERRORTYPE_PGMLINES") + ": " + lineIndex.ToString(), DebugLevel.CutCommandParse);
                                    errorLineList.Add(lineIndex);
                                    cmdItem.Dispose();
                                    return false;
								}
							}
						}
					}
					else if(!AssignMustNeedParam(sParam, ref cFormat, ref cmdItem))
					{
                        FPDebug.WriteToLog(GRM.TpsRM.GetString("TXT_ERRORTYPE_PGMLINES") + ": " + lineIndex.ToString(), DebugLevel.CutCommandParse);
                        errorLineList.Add(lineIndex);
                        cmdItem.Dispose();
                        return false;
					}
				}
				
				// Last params auto set to default value.
				ParamFormat pFormat = cFormat.GetNextParam();
				ParamItem pItem = null;
				// Parameters left after the text runs out, mandatory or optional, get a null entry
				// for each group leader, so a short argument list is padded rather than rejected.
				while(pFormat != null)
				{
					// Add an empty item for each remaining parameter group.
                    if (!pFormat.bitwiseOrFlag)
                        cmdItem.AddParam(ref pItem);
					
					pFormat = cFormat.GetNextParam();
				}
                // Must run after every parameter is assigned, so that the placeholders can be
                // swapped back.
                PostAdjustParameterItem(ref cmdItem);
			}
			else
            {
                // This is reached when cmdNameReg fails, for example when there is no argument
                // text after the name.
                FPDebug.WriteToLog(GRM.TpsRM.GetString("TXT_ERRORTYPE_PGMLINES") + ": " + lineIndex.ToString(), DebugLevel.CutCommandParse);
                errorLineList.Add(lineIndex);
					return false;
            }
			return true;
		}

        /// <summary>
        /// Assign mandatory parameter item value.
        /// </summary>
        /// <param name="paramValue">Parameter value in string type.</param>
        /// <param name="cmdFmt">Command format object.</param>
        /// <param name="cmdItem">Command item object instance.</param>
        private bool AssignMustNeedParam(string paramValue, ref CommandFormat cmdFmt, ref CommandItem cmdItem)
		{
			// Fails if the format has no parameters left, which means there are more positional
			// values than the format allows.
			ParamFormat pFormat = cmdFmt.GetNextParam();
			if(pFormat == null) return false;

			ParamItem pItem = null;
			// Optional parameters that come before the next mandatory one are treated as omitted,
			// with one null entry per group leader. For CutHexL, a third positional value after
			// FeatureId and ToPoint passes RefVectX, RefVectZ and NoAlign before it reaches Speed.
			while(pFormat.optionalFlag)
			{
                if (!pFormat.bitwiseOrFlag)
                    cmdItem.AddParam(ref pItem);

				pFormat = cmdFmt.GetNextParam();
				if(pFormat == null) 
					return false;
			}

			// The new item takes its name, type and prefix from the format and is flagged as
			// non-optional.
			pItem = new ParamItem();				
			pItem.PrefixType = pFormat.prefixType;
			pItem.Type = pFormat.paramType;
			pItem.Name = pFormat.paramName;
			pItem.Value = paramValue;
			pItem.Optional = false;
			cmdItem.AddParam(ref pItem);
           
			return true;
		}

        /// <summary>
        /// Assign option parameter item value.
        /// </summary>
        /// <param name="paramName">Parameter name in string type.</param>
        /// <param name="paramValue">Parameter value in string type.</param>
        /// <param name="cmdFmt">Command format object.</param>
        /// <param name="cmdItem">Command item object instance.</param>
        private bool AssignOptionalParam(string paramName, string paramValue, ref CommandFormat cmdFmt, ref CommandItem cmdItem)
		{
			// Takes parameters from the same position as AssignMustNeedParam, so an optional
			// argument can only fill optional parameters that come before the next mandatory one.
			ParamFormat pFormat = cmdFmt.GetNextParam();
			if(pFormat == null) return false;
			// An optional argument given where a mandatory parameter is expected fails straight
			// away.
			if(!pFormat.optionalFlag) return false;

			ParamItem pItem = null;
			bool foundFlag = false;
			bool cmdMatchFlag = false;
			// Names are compared exactly and with case, so "\ilc" does not match "Ilc".
			while(pFormat.optionalFlag)
			{
				// When the name matches and this parameter leads its group, the group left pending
				// by the previous skipped leader gets its null entry before the new item is added.
				// When it is an alternate, the new item takes the previous leader's slot instead.
				if(pFormat.paramName.Equals(paramName))
				{
					// Check next parameter's bitwiseOrFlag
					if(!pFormat.bitwiseOrFlag)
					{
						if(cmdMatchFlag) 
							cmdItem.AddParam(ref pItem);
					}
					
					pItem = new ParamItem();
					pItem.PrefixType = pFormat.prefixType;
					pItem.Type = pFormat.paramType;
					pItem.Name = pFormat.paramName;
					pItem.Value = paramValue;
					pItem.Optional = true;
					foundFlag = true;
					cmdItem.AddParam(ref pItem);
					break;
				}
                // The first skipped leader only sets cmdMatchFlag; each later leader first adds a
                // null entry for the one before it. With leaders A and B skipped and C matched,
                // the result is null, null, C.
                if (!pFormat.bitwiseOrFlag)
                {
                    if(cmdMatchFlag) 
						cmdItem.AddParam(ref pItem);
					cmdMatchFlag = true;
				}

				// Running out of parameters, or reaching a mandatory one before a match, fails the
				// argument.
				pFormat = cmdFmt.GetNextParam();
			    if (pFormat == null)
					return false;
			}
			if(!foundFlag)
				return false;
			
			return true;
		}

        /// <summary>
        /// Creating command format list from xml.
        /// </summary>
        /// <param name="xmlPath">File path.</param>
        /// <param name="cutJ">Cut J command name.</param>
        /// <returns>Return true when success to read xml file.</returns>
		private bool LoadCommandFormatFromXML(string xmlPath, string cutJ)
		{
			// Same reading logic as LoadCmdFromXMLRes, but it reads from a file path and throws
			// instead of returning false.
			string cmd = "MoveInstructionDescription";
			string param = "InstructionParameter";
			CommandFormat commandFormat = null;
			CommandFormat commandFormat2 = null;
			ParamFormat pFormat = null;
			bool bitwiseOrFlag = false;

            XmlTextReader xmlReader;
		    try
		    {
                xmlReader = new XmlTextReader(xmlPath);
                // With the resolver cleared, external references in the document are not fetched.
                xmlReader.XmlResolver = null;
                while (xmlReader.Read())
		        {
                    // Elements without attributes are ignored; only parameter and description
                    // elements with attributes are read.
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.HasAttributes)
                    {
                        if (xmlReader.Name.Equals(param))
                        {
                            pFormat = new ParamFormat();
                            pFormat.paramName = xmlReader.GetAttribute("name");
                            pFormat.paramType = xmlReader.GetAttribute("dataType");
                            // Only values that begin with uppercase "T", such as "True", mark a
                            // parameter optional; a missing attribute throws, which the catch
                            // below reports.
                            pFormat.optionalFlag = xmlReader.GetAttribute("optional").StartsWith("T");
                            if (xmlReader.GetAttribute("accessMode").Equals("Persistent"))
						    {
							    pFormat.prefixType = "PERS";
						    }
						    // bitwiseOrFlag is false for the first parameter after the start or
						    // after each InstructionParameterGroup end tag, and true for every
						    // later one, so only the first parameter in a group leads it.
						    if(bitwiseOrFlag)
						    {
							    pFormat.bitwiseOrFlag = true;
						    }
                            // Both formats get the same parameter list in the same order; a
                            // parameter met before any description element throws here and is
                            // caught below.
                            commandFormat.AddParam(ref pFormat);
                            commandFormat2.AddParam(ref pFormat);
                            bitwiseOrFlag = true;
					    }
                        else if (xmlReader.Name.Equals(cmd))
					    {	
						    // Each description gives two formats, one named by its "name"
						    // attribute and one named after cutJ.
						    commandFormat = new CommandFormat();
                            commandFormat.cmdName = xmlReader.GetAttribute("name");
						    commandFormat2 = new CommandFormat();
						    commandFormat2.cmdName = cutJ;
					    }
                    }
                    else if (xmlReader.NodeType == XmlNodeType.EndElement)
                    {
                        // Formats are added only when the end tag is met, so an empty-element
                        // description is never added.
                        if (xmlReader.Name.Equals(cmd))
                        {
                            cmdFmtList.Add(commandFormat);
                            cmdFmtList.Add(commandFormat2);
                        }
                        else if (xmlReader.Name.Equals("InstructionParameterGroup"))
                            bitwiseOrFlag = false;
                    }
		        }
		    }
            catch (SystemException ex)
            {
                FPDebug.WriteToLog("SystemException with LoadCommandFormatFromXML: " + xmlPath, DebugLevel.General);
                // The error is passed on as LsCut_Exception carrying the original message, after
                // being logged.
                throw new LsCut_Exception("LoadCommandFormatFromXML " + ex.Message);
            }
			
			return true;
		}

        /// <summary>
        /// Loading commands from Resource file.
        /// </summary>
        /// <param name="xmlPath">File path.</param>
        /// <param name="cutJ">Cut J command name.</param>
        /// <returns>Return true when success to read xml file.</returns>
        private bool LoadCmdFromXMLRes(string xmlPath, string cutJ)
        {
            string cmd = "MoveInstructionDescription";
            string param = "InstructionParameter";
            CommandFormat commandFormat = null;
            CommandFormat commandFormat2 = null;
            ParamFormat pFormat = null;
            bool bitwiseOrFlag = false;

            XmlTextReader xmlReader;
            try
            {
                // The document comes from the resource loader; after that the same element rules
                // as in LoadCommandFormatFromXML apply.
                xmlReader = GRM.GetXMLFromResource(xmlPath);
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.HasAttributes)
                    {
                        if (xmlReader.Name.Equals(param))
                        {
                            pFormat = new ParamFormat();
                            pFormat.paramName = xmlReader.GetAttribute("name");
                            pFormat.paramType = xmlReader.GetAttribute("dataType");
                            // Only values that begin with uppercase "T" mark a parameter optional;
                            // a missing optional or accessMode attribute throws and makes this
                            // method return false.
                            pFormat.optionalFlag = xmlReader.GetAttribute("optional").StartsWith("T");
                            if (xmlReader.GetAttribute("accessMode").Equals("Persistent"))
                            {
                                pFormat.prefixType = "PERS";
                            }
                            if (bitwiseOrFlag)
                            {
                                pFormat.bitwiseOrFlag = true;
                            }
                            commandFormat.AddParam(ref pFormat);
                            commandFormat2.AddParam(ref pFormat);
                            bitwiseOrFlag = true;
                        }
                        else if (xmlReader.Name.Equals(cmd))
                        {
                            commandFormat = new CommandFormat();
                            commandFormat.cmdName = xmlReader.GetAttribute("name");
                            commandFormat2 = new CommandFormat();
                            commandFormat2.cmdName = cutJ;
                        }
                    }
                    else if (xmlReader.NodeType == XmlNodeType.EndElement)
                    {
                        if (xmlReader.Name.Equals(cmd))
                        {
                            cmdFmtList.Add(commandFormat);
                            cmdFmtList.Add(commandFormat2);
                        }
                        else if (xmlReader.Name.Equals("InstructionParameterGroup"))
                            bitwiseOrFlag = false;
                    }
                }
            }
            catch (SystemException)
            {
                // Formats added before the failure stay in cmdFmtList.
                FPDebug.WriteToLog("SystemException with LoadCmdFromXMLRes: " + xmlPath, DebugLevel.General);
                return false;
            }

            return true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Checking input funciton in command line. If there is '(' or ')', determin it is a input funciton. 
        /// </summary>
        /// <param name="orgParamListStr">Command line string</param>
        /// <returns></returns>
        private bool IsInputFunction(string orgParamListStr)
        {
            const string regStart = @"\s*\(";  // command (
            const string regEnd = @"\s*\)";  // command )
            
            // Any '(' or ')' anywhere in the text counts, because the leading \s* can match
            // nothing; e.g. "Offs(p10,0,0,5), v100" returns true.
            if(Regex.IsMatch(orgParamListStr, regStart))
                return true;

            if(Regex.IsMatch(orgParamListStr, regEnd))
                return true;

            return false;
        }
    }
}
