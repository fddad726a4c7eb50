/*
 * Parses single lines of RAPID source text. GetProcedureName pulls the name that follows PROC in a
 * procedure header. GetInstructionLine walks an instruction line one character at a time with a
 * small state machine and builds an InstructionLine. Its description holds the instruction name,
 * and its ArgumentList gets one InstructionArgument for each positional or switch argument, each
 * with a TextRange on the given row. The two methods are independent and keep no state between
 * calls.
 */
using ABB.Robotics.Controllers.RapidDomain;
using System;
using System.Linq;

namespace ProcessPac.SimulationLog
{
    /// <summary>
    /// Helper class to build RAPID tree structure
    /// </summary>
    internal class PpRapidHelper
    {
        #region user interface

        /// <summary>
        /// Returns the name of procedure from input line
        /// </summary>
        public static string GetProcedureName(string Line)
        {
            //Procedure has one of format:
            //PROC main ()
            //PROC main()
            //PROC main (params)
            char tab = (char)0x09;
            char space = (char)0x20;
            char start = (char)0x28;

            string ProcName = string.Empty;
            // IndexOf finds the first "PROC", and adding 4 moves past its letters, so for "PROC
            // main ()" the scan starts at the space at index 4.
            int LineIdx = Line.IndexOf("PROC") + 4;
            // Stays false while leading blanks are skipped; after the first name character, a
            // space, tab or '(' ends the name. Trace: "PROC main()" collects m, a, i, n, then
            // breaks at the '(' at index 9 and returns "main". A '(' seen before any name
            // character is kept in the name.
            bool bLook4Space = false;
            for (int Idx = LineIdx; Idx < Line.Length; Idx++)
            {
                char currentChar = Line[Idx];

                if (((currentChar == space) || (currentChar == tab) || (currentChar == start)) && bLook4Space)
                {
                    break;
                }

                if (currentChar != space && currentChar != tab)
                {
                    bLook4Space = true;
                    ProcName = ProcName + currentChar.ToString();
                }
            }

            return ProcName;
        }

        /// <summary>
        /// Returns an instruction tree using StartingRow and FullText buffer
        /// </summary>
        /// <param name="Row"></param>
        /// <param name="Line"></param>
        public static InstructionLine GetInstructionLine(int Row, string Line)
        {
            char tab = (char)0x09;
            char spc = (char)0x020;
            // The character 0x5C, a backslash, marks RAPID switch arguments such as \WObj.
            char slash = (char)0x005c;
            char comma = (char)0x002c;
            char quote = '"';
            char colon = ':';
            char semi = ';';
            char equal = '=';
            char bracketO = '[';
            char bracketC = ']';

            char[] charsToTrim = { tab, spc };
            // Trailing blanks are removed so that the last-character branch below sees the real
            // final character, usually ';'.
            string NewLine = Line.TrimEnd(charsToTrim);

            // While lookingForNEXT is false the instruction name is being read; once it is true,
            // lookingForVar chooses between reading an argument name and reading an argument
            // value.
            bool lookingForNEXT = false;
            bool lookingForVar = false;

            string VarName = string.Empty;
            string VarValue = string.Empty;
            string VarText = string.Empty;
            // Zero means no value character has been seen yet; otherwise this holds Idx + 1 of the
            // first value character and becomes the start column of the argument's TextRange.
            int VarArgStartIndex = 0;
            bool Look4Start = false;
            // bracketCountO tracks square-bracket nesting, while bracketCount counts quote
            // characters despite its name.
            int bracketCountO = 0;
            int bracketCount = 0;

            InstructionLine InstLine = new InstructionLine(Row);

            for (int Idx = 0; Idx < NewLine.Length; Idx++)
            {
                char CurrChar = NewLine[Idx];

                if (!lookingForNEXT) // scanning for instructions
                {
                    // Once a non-blank has been seen, Look4Start stays true, so only leading
                    // indentation is skipped.
                    if (CurrChar != spc && CurrChar != tab) Look4Start = true;

                    if (Look4Start)
                    {
                        if (CurrChar == spc) // spc separates name of current instruction and the arguments which follow
                        {
                            // Value mode is entered directly because positional arguments have no
                            // name, for example "p10" in "MoveL p10, v100;".
                            lookingForNEXT = true; // to be able to find instruction arguments if any
                            lookingForVar = false;
                            InstLine.InstDescription = new InstructionDescription(VarText); // store name of current instruction
                            VarArgStartIndex = 0;
                        }
                        else if (CurrChar == slash) // store name of instruction and search for parameters
                        {
                            lookingForNEXT = true;
                            // A backslash straight after the name goes to name mode, so the switch
                            // name that follows is read as an argument name.
                            lookingForVar = true;
                            InstLine.InstDescription = new InstructionDescription(VarText);
                            VarArgStartIndex = 0;
                        }
                        else if (Idx == (NewLine.Length - 1)) // last instruction in the line
                        {
                            // This handles lines with no space or backslash, such as "Stop;": the
                            // final ';' is dropped and the description becomes "Stop". Any other
                            // last character is kept.
                            if (CurrChar != semi) VarText = VarText + CurrChar.ToString();
                            lookingForNEXT = true;
                            lookingForVar = true;
                            InstLine.InstDescription = new InstructionDescription(VarText);
                            VarArgStartIndex = 0;
                        }
                        else // instruction is in progress, read next character
                        {
                            VarText = VarText + CurrChar.ToString();
                        }
                    }
                }
                else // instruction name has been found
                {
                    if (lookingForVar) // scanning for argument names
                    {
                        if (CurrChar == equal) // argument name complete, read its value
                        {
                            lookingForVar = false;
                            VarValue = string.Empty;
                            VarArgStartIndex = 0;
                        }
                        else if (CurrChar == slash) // standalone argument found, building argument group if there is more than one separated with comma characters
                        {
                            // In name mode, a backslash closes a switch that has no value; its
                            // range is the single column at the backslash.
                            TextRange ArgRange = new TextRange(InstLine.StartRow, Idx, InstLine.StartRow, Idx);
                            InstructionArgument InstArg = new InstructionArgument(VarName, VarValue, ArgRange);

                            InstLine.ArgumentList.Add(InstArg);
                            lookingForVar = true;
                            VarName = string.Empty;
                            VarValue = string.Empty;
                            VarArgStartIndex = 0;
                        }
                        else if (CurrChar == comma) // expected end of argument
                        {
                            // A comma in name mode closes an argument that has only a name, and
                            // the next part is read as a value.
                            TextRange ArgRange = new TextRange(InstLine.StartRow, Idx, InstLine.StartRow, Idx);
                            InstructionArgument InstArg = new InstructionArgument(VarName, VarValue, ArgRange);

                            InstLine.ArgumentList.Add(InstArg);
                            lookingForVar = false;
                            VarName = string.Empty;
                            VarValue = string.Empty;
                            VarArgStartIndex = 0;
                        }
                        else if (CurrChar != spc && CurrChar != colon)// continue building argument name
                        {
                            // Colons are skipped so that ":=" leaves the name clean:
                            // "\WObj:=wobj0" gives the name "WObj", and the '=' then switches to
                            // value mode.
                            VarName = VarName + CurrChar.ToString();
                        }
                    }
                    else // reading argument value
                    {
                        if (CurrChar == bracketO)
                        {
                            // The '[' is counted before the tests below, so the bracket itself
                            // falls into the inside-brackets branch and is kept.
                            bracketCountO++;
                        }

                        // The first quote sets the count to 1, and string mode keeps every
                        // character, including spaces and commas. The closing quote makes it 2 and
                        // is still kept. The next non-quote character resets the count to 0 and is
                        // then handled normally.
                        if (CurrChar == quote)
                        {
                            bracketCount++;
                        }
                        else if (bracketCount > 1) // string is closed, reset the quote count
                        {
                            bracketCount = 0;
                        }

                        if (bracketCount == 0 && bracketCountO == 0)
                        {
                            if (CurrChar == comma || CurrChar == semi) // end of argument value found
                            {
                                // Trace for "MoveL p10, v100;": 'p' at index 6 sets the start to
                                // 7, and the comma at index 9 adds ("", "p10") with columns 7 to
                                // 9. Positional arguments always get an empty name.
                                TextRange ArgRange = new TextRange(InstLine.StartRow, VarArgStartIndex, InstLine.StartRow, Idx);
                                InstructionArgument InstArg = new InstructionArgument(VarName, VarValue, ArgRange);

                                InstLine.ArgumentList.Add(InstArg);
                                VarValue = string.Empty;
                                lookingForVar = false;
                                VarName = string.Empty;
                                VarArgStartIndex = 0;
                            }
                            else if (CurrChar == slash) // next switch argument starts
                            {
                                // For "tool0\WObj:=wobj0;" this adds ("", "tool0") at the
                                // backslash, and the ';' later adds ("WObj", "wobj0").
                                TextRange ArgRange = new TextRange(InstLine.StartRow, VarArgStartIndex, InstLine.StartRow, Idx);
                                InstructionArgument InstArg = new InstructionArgument(VarName, VarValue, ArgRange);

                                InstLine.ArgumentList.Add(InstArg);
                                VarValue = string.Empty;
                                lookingForVar = true;
                                VarName = string.Empty;
                                VarArgStartIndex = 0;
                            }
                            else if (CurrChar != spc) // value is found, start counting character for TextRange object
                            {
                                if (VarArgStartIndex == 0)
                                {
                                    // Idx + 1 is stored so that 0 keeps its meaning of no value
                                    // character yet.
                                    VarArgStartIndex = Idx + 1;
                                }

                                VarValue = VarValue + CurrChar.ToString();
                            }
                        }
                        else if (bracketCount > 0)//string parameter mode, read all characters
                        {
                            if (VarArgStartIndex == 0)
                            {
                                VarArgStartIndex = Idx + 1;
                            }
                            VarValue = VarValue + CurrChar.ToString();
                        }
                        else if (CurrChar != spc) //inside brackets, read all characters except spaces
                        {
                            if (VarArgStartIndex == 0)
                            {
                                VarArgStartIndex = Idx + 1;
                            }

                            VarValue = VarValue + CurrChar.ToString();
                        }
                        if (CurrChar == bracketC)
                        {
                            // The count drops only after the ']' has been appended, so the closing
                            // bracket stays part of the value.
                            bracketCountO--;
                        }
                    }
                }
            }
            // An argument is added only when a comma, semicolon or backslash closes it, so a
            // trailing value with no ';' after it is not added. For a blank line no description is
            // assigned.
            return InstLine;
        }

        #endregion user interface
    }
}
