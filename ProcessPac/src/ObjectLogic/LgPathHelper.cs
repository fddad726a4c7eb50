/*
 * Edits the instruction lists of RobotStudio path procedures for process (weld) paths. It copies
 * argument values between move instructions, numbers seam names, inserts approach and depart moves
 * around existing instructions, and builds start, via and end weld moves from a reference frame.
 * Every helper is static and works on the instruction collection of a path, inserting each new
 * instruction after a given neighbour instance rather than at an index. The Lg* wrapper classes
 * are created on the fly around tasks, instructions and targets to read process settings such as
 * the seam-name prefix and to create targets. GetSeamNameNextSeam and AutoSetSeamName count the
 * same thing, weld-type process moves in path order, so names made one at a time match names
 * reassigned in bulk.
 */
namespace ProcessPac.ObjectLogic
{
    using System;
    using ABB.Robotics.Math;
    using ABB.Robotics.RobotStudio;
    using ABB.Robotics.RobotStudio.Stations;
    using ProcessPac.InstTemplates;
    using ProcessPac.RobotConfigurationTools;

    /// <summary>
    /// Holds no fields, so each call reads all its state from the path, the task or the active
    /// station it is given.
    /// </summary>
    class LgPathHelper
    {

        #region ***** Methods - Public Static *****

        /// <summary>
        /// Copies Enabled and Value from each argument of FromInst to the argument of ToInst with
        /// the same name. Tool, work object and target arguments are skipped, so ToInst keeps its
        /// own position and tool. Argument types are resolved through the description that Task
        /// holds under FromInst's instruction name. Arguments that ToInst lacks are left alone.
        /// </summary>
        public static void CopyInstructionArg(RsTask Task,
                                                            RsMoveInstruction FromInst,
                                                            RsMoveInstruction ToInst)
        {
            RsInstructionDescription instDescr = Task.InstructionDescriptions[FromInst.Name];

            // Without a description no argument type can be resolved, so the method returns and
            // changes nothing.
            if (instDescr == null)
            {
                return;
            }

            foreach (RsInstructionArgument argFrom in FromInst.InstructionArguments)
            {
                string dataType = LgInstruction.GetDataDeclarationArgumentType(instDescr, argFrom);

                // An empty type string passes this filter, but the empty check below rejects it,
                // so an argument with an unresolved type is never copied.
                if (NeedToCopyValueOfThisType(dataType))
                {
                    RsInstructionArgument argTo = LgInstruction.GetInstructionArgument(ToInst, argFrom.Name);

                    if (argTo != null)
                    {
                        // argTo's type is resolved against FromInst's description as well, not
                        // against a description looked up for ToInst.
                        string dataType2 = LgInstruction.GetDataDeclarationArgumentType(instDescr, argTo);
                        // to make sure only arguement with the same date type are set; some parameters
                        // may have the same name but different date type such as on / Conc_jog.
                        if (dataType != string.Empty && dataType == dataType2)
                        {
                            // Enabled is copied along with Value, so an optional argument that is
                            // turned off on FromInst is turned off on ToInst too.
                            argTo.Enabled = argFrom.Enabled;
                            argTo.Value = argFrom.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the seam name that a new weld at position Index would get: one more than the
        /// number of weld-type process moves among instructions 0 to Index-1. Example: with
        /// [approach, weld, weld, depart] and Index 3, two welds are counted, count becomes 3 and
        /// the name is SeamNamePrefix + "3". When SeamNameAddPathName is set, the path name and "_"
        /// come first. An Index of 0 or less skips the loop and gives number 1.
        /// </summary>
        public static string GetSeamNameNextSeam(RsPathProcedure Path, 
                                                                           int Index)
        {
            LgTask lgTask;

             int count = 0;

            if (Index > Path.Instructions.Count)
            {
                // The index may point past the last instruction; clamp it to the instruction count
                Index = Path.Instructions.Count;
            }

             // Only instructions that the wrapper reports as process moves are cast to
             // RsMoveInstruction; other instruction kinds are skipped without a cast.
             for (int i=0; i < Index; i++)
            {
                LgInstruction lgInstr = new LgInstruction(Path.Instructions[i]);

                if (lgInstr.IsPpMoveInstruction)
                {
                    LgMoveInstruction lgMoveInstr = new LgMoveInstruction
                    ((RsMoveInstruction)Path.Instructions[i]);

                    // Only moves whose instruction type equals the weld type are counted, so other
                    // process moves between seams do not shift the number.
                    if (lgMoveInstr.InstructionType == Consts.nInstDescrTypMo_Weld)
                    {
                        count++;
                    }
                }
            }

            // The counted welds all lie before Index, so the new seam is numbered one past them.
            count++;

            // Path.Parent must be an RsTask, or this cast throws.
            lgTask = new LgTask((RsTask)Path.Parent);

            string seamName = string.Empty;

            if (lgTask.SeamNameAddPathName)
            {
               seamName = Path.Name + "_" + lgTask.SeamNamePrefix + count.ToString();
            }
            else
            {
               seamName = lgTask.SeamNamePrefix + count.ToString();
            }

            return seamName;
        }

        /// <summary>
        /// Renumbers every weld-type process move in Path from 1 in path order and writes the
        /// resulting name into its SeamName argument, turning the argument on if it was off. A weld
        /// without a SeamName argument still increments seamCount, so the numbers stay aligned with
        /// GetSeamNameNextSeam, which counts every weld whether or not it has the argument.
        /// </summary>
        public static void AutoSetSeamName(RsPathProcedure Path)
        {
            int seamCount = 0;

            // Task settings are read once before the loop; Path.Parent must be an RsTask for the
            // cast to succeed.
            LgTask lgTask = new LgTask((RsTask)Path.Parent);

            for (int i = 0; i < Path.Instructions.Count; i++)
            {
                LgInstruction lgInstr = new LgInstruction(Path.Instructions[i]);

                if (lgInstr.IsPpMoveInstruction)
                {
                    LgMoveInstruction lgMoveInstr = new LgMoveInstruction
                    ((RsMoveInstruction)Path.Instructions[i]);

                    if (lgMoveInstr.InstructionType == Consts.nInstDescrTypMo_Weld)
                    {
                        seamCount++;

                        RsInstructionArgument arg = LgInstruction.GetInstructionArgument(lgMoveInstr.MoveInstruction,
                                                                                                                                 Consts.strAN_SeamName);
                        
                        if (arg != null)
                        {
                            arg.Enabled = true;
                            string seamName = string.Empty;

                            if (lgTask.SeamNameAddPathName)
                            {
                                seamName = Path.Name + "_" + lgTask.SeamNamePrefix + seamCount.ToString();
                            }
                            else
                            {
                                seamName = lgTask.SeamNamePrefix + seamCount.ToString();
                            }

                              // The value is stored as argument text, so the name is wrapped in
                              // Consts.QUOTE on both sides to make it a string literal.
                              arg.Value = Consts.QUOTE + seamName + Consts.QUOTE;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a approach instruction. A approach instruction is inserted in the Instruction List.
        /// </summary>
        public static void AddApproachInstruction(RsPathProcedure Path,
                                                                    int InstructionIndex,
                                                                    double ApproachDist)
        {
            // Set when InstructionIndex is the first position. There is no earlier instruction to
            // insert after, so a copy of the first instruction is added behind it as an anchor,
            // and the original is removed after the approach move is in place.
            bool instBeforeIsFirstIns = false;

            RsTask rsTask = (RsTask)Path.Parent;

            LgTask lgTask = new LgTask(rsTask);

            RsMoveInstruction rsOrigInstr = (RsMoveInstruction)Path.Instructions[InstructionIndex];

            RsInstruction instBefore;

            // Trace for the first position with path [A, B]: the copy A' goes after A, giving [A,
            // A', B]. The approach move P goes after A, giving [A, P, A', B]. Removing A leaves
            // [P, A', B], so P now comes before the target instruction's copy.
            if (InstructionIndex == Consts.nFirst)
            {
                instBefore = Path.Instructions[InstructionIndex];

                RsInstruction tempInst = (RsInstruction)instBefore.Copy();

                Path.Instructions.Add(tempInst, instBefore);

                instBeforeIsFirstIns = true;
            }
            else
            {
                // Otherwise the approach move is inserted after the preceding instruction, which
                // places it directly before the instruction at InstructionIndex.
                instBefore = Path.Instructions[InstructionIndex - 1];
            }

            // The wrapper is built from the instruction now at InstructionIndex; in the
            // first-position case this is still the original, because the copy was inserted after
            // it.
            LgMoveInstruction lgOrigInstr = new LgMoveInstruction
                ((RsMoveInstruction)Path.Instructions[InstructionIndex]);

            // The approach target is an offset of the original's ToPoint robtarget by
            // ApproachDist, tagged as an approach target; if none is returned, no move is
            // inserted.
            RsTarget rsApproachTarget = lgTask.CreateOffsetTarget
                                         (lgOrigInstr.ToPoint.RobTarget.Name, ApproachDist, Consts.nTypeWeldTarg_App);

            if (rsApproachTarget != null)
            {
                // The new move takes its definition, template and motion type from the process
                // attached to the original instruction, and uses the new target's work object and
                // the task's active tool.
                Process process = lgOrigInstr.PpProcess();

                RsMoveInstruction rsNewInst = new RsMoveInstruction
                                (rsTask,
                                   process.Approach.DefinitionName,
                                   process.Approach.TemplateName,
                                   process.Approach.MotionType,
                                   rsApproachTarget.WorkObject.Name,
                                   rsApproachTarget.Name,
                                   rsTask.ActiveTool.Name);

                Path.Instructions.Add(rsNewInst, instBefore);

                if (instBeforeIsFirstIns)
                {
                    // Removing the original first instruction leaves the approach move ahead of
                    // its copy; this runs only when a target was created.
                    RsInstruction firstInst = Path.Instructions[Consts.nFirst];
                    Path.Instructions.Remove(firstInst);
                }
            }
        }

        /// <summary>
        /// Adds a depart instruction. A depart instruction is inserted in the Instruction List.
        /// </summary>
        public static void AddDepartInstruction(RsPathProcedure Path,
                                                                  int Index,
                                                                  double DepartDist)
        {
            // Path.Parent must be an RsTask, and the instruction at Index must be a move
            // instruction for the cast below.
            RsTask rsTask = (RsTask)Path.Parent;

            LgTask lgTask = new LgTask(rsTask);

            // The depart move is inserted after the instruction at Index itself, so it follows the
            // move it departs from. No first-position handling is needed, because there is always
            // an instruction to insert after.
            RsInstruction instBefore = Path.Instructions[Index];

            LgMoveInstruction lgMoveInstr =
                  new LgMoveInstruction((RsMoveInstruction)Path.Instructions[Index]);

            // The depart target is an offset of that instruction's ToPoint by DepartDist, tagged
            // as a depart target.
            RsTarget rsDepartTarget = lgTask.CreateOffsetTarget
                                                (lgMoveInstr.ToPoint.RobTarget.Name,
                                                    DepartDist,
                                                    Consts.nTypeWeldTarg_Dep);

            // When no target is returned, the path is left unchanged.
            if (rsDepartTarget != null)
            {
                Process process = lgMoveInstr.PpProcess();

                RsMoveInstruction rsMoveInst = new RsMoveInstruction
                            (rsTask,
                             process.Depart.DefinitionName,
                             process.Depart.TemplateName,
                             process.Depart.MotionType,
                             rsDepartTarget.WorkObject.Name,
                             rsDepartTarget.Name,
                             rsTask.ActiveTool.Name);

                Path.Instructions.Add(rsMoveInst, instBefore);
            }
        }

        /// <summary>
        /// Creates weld instruction(s) based on the specified InstructionType and Process.
        /// </summary>
    	public static RsInstruction CreateWeldInstruction(int InstructionType,
            Process Process,
            RsInstruction InstBefore,
            Matrix4 RefFrame,
            Vector3 Offset,
            Vector3 AngleXYS,
            int MotionType,
            bool IsCircTarget,
            bool NewWeld,
            ref int LastIndex,
            string SeamName,
            Vector3 AppDepOffset,
            RobotConfiguration ConfigSetting)
        {
       	    // Works on the active station's active task and its active path procedure, not on a
       	    // path passed in, so InstBefore must belong to that path. Project.ActiveProject must
       	    // be a Station for this cast to succeed.
       	    var lgTech = ((Station)Project.ActiveProject).ActiveTask;
            LgTask lgTask = new LgTask(lgTech);

            RsTarget target;
            RsMoveInstruction mInstruction;

            // ProcStart makes a start move, optionally preceded by an approach; ProcEnd makes an
            // end move, optionally followed by a depart; any other value makes a via move. A new
            // move is added at the end of the path when InstBefore is null, otherwise after
            // InstBefore. LastIndex advances once per step that adds an instruction.
            if (InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
            {
                // An approach is added only for a new weld whose process defines one and when
                // AppDepOffset is non-zero. An offset of (0,0,0) has length 0 and goes to the
                // plain start branch.
                if (NewWeld && Process.Approach != null && AppDepOffset.Length() > 0)
				{
                    // The approach target is first created with the same frame, offset and angles
                    // as the start target; SetAppDepPoint below moves it relative to the start
                    // target once that target exists.
                    RsTarget appTarget = lgTask.CreateTarget(RefFrame,
                                                                 Offset,
                                                                 AngleXYS,
                                                                 ConfigSetting,
                                                                 Consts.nTypeWeldTarg_App);

                    mInstruction = new RsMoveInstruction(lgTech, 
                                                                            Process.Approach.DefinitionName, 
                                                                            Process.Approach.TemplateName, 
                                                                            Process.Approach.MotionType, 
                                                                            appTarget.WorkObject.Name, 
                                                                            appTarget.Name, 
                                                                            lgTech.ActiveTool.Name);

                    if (InstBefore == null)
                    {
        				lgTech.ActivePathProcedure.Instructions.Add(mInstruction);
                    }
                    else
                    {
        				lgTech.ActivePathProcedure.Instructions.Add(mInstruction, InstBefore);
                    }

        			// Chaining InstBefore to the approach move makes the start move land directly
        			// after it.
        			InstBefore = mInstruction;

        			target = lgTask.CreateTarget(RefFrame, 
                                                              Offset, 
                                                              AngleXYS,
                                                              ConfigSetting,
                                                              Consts.nTypeWeldTarg_Start);

                    LgTarget lgTarget = new LgTarget(target);
                    lgTarget.StoredProcessTemplateName = Process.Name;

        			mInstruction = new RsMoveInstruction(lgTech, 
                                                                            Process.Start.DefinitionName, 
                                                                            Process.Start.TemplateName, 
                                                                            Process.Start.MotionType, 
                                                                            target.WorkObject.Name, 
                                                                            target.Name, 
                                                                            lgTech.ActiveTool.Name);

                    LgMoveInstruction lgInstruction = new LgMoveInstruction(mInstruction);
        			lgInstruction.SetSeamName(SeamName);

        			lgTech.ActivePathProcedure.Instructions.Add(mInstruction, InstBefore);

                    LgTarget lgTarget2 = new LgTarget(appTarget);
                    // Only now that the start target exists can the approach target be placed
                    // relative to it using AppDepOffset.
                    lgTarget2.SetAppDepPoint(target, AppDepOffset, false);

                    // Two instructions were added, the approach and the start, so LastIndex moves
                    // by 2; for example 4 becomes 6.
                    LastIndex += 1;
                    LastIndex += 1;

                    // The start move, not the approach, is returned, so the caller's next
                    // instruction is chained after the start.
                    return mInstruction;
                }
                else
                {
                    target = lgTask.CreateTarget(RefFrame, 
                                                              Offset, 
                                                              AngleXYS,
                                                              ConfigSetting,
                                                              Consts.nTypeWeldTarg_Start);

                    LgTarget lgTarget = new LgTarget(target);
                    lgTarget.StoredProcessTemplateName = Process.Name;

                    mInstruction = new RsMoveInstruction(lgTech, 
                                                                            Process.Start.DefinitionName, 
                                                                            Process.Start.TemplateName, 
                                                                            Process.Start.MotionType, 
                                                                            target.WorkObject.Name, 
                                                                            target.Name, 
                                                                            lgTech.ActiveTool.Name);

                    // The seam name is set on start moves only; the end and via branches set none.
                    new LgMoveInstruction(mInstruction).SetSeamName(SeamName);

                    if (InstBefore == null)
                    {
        				lgTech.ActivePathProcedure.Instructions.Add(mInstruction);
                    }
                    else
                    {
        				lgTech.ActivePathProcedure.Instructions.Add(mInstruction, InstBefore);
                    }

                    LastIndex += 1;

        			return mInstruction;
                }
            }
            else if (InstructionType == (int)LgTarget.e_InstructionType.ProcEnd)
            {
                target = lgTask.CreateTarget(RefFrame, 
                                                          Offset, 
                                                          AngleXYS,
                                                          ConfigSetting,
                                                          Consts.nTypeWeldTarg_End);
                // For the end of a circle segment (not the circle point itself) that follows another
                // instruction, the new move is built from both the previous target and the end target. It then replaces
                // InstBefore, which is removed. The path length stays the same, but LastIndex is
                // still advanced.
                if(MotionType == Consts.LINEAR && IsCircTarget == false
                    && InstBefore != null)
                {
                    // InstBefore is cast to RsMoveInstruction, so in this branch it must be a move
                    // instruction; its ToPoint becomes the first of the two targets of the new end
                    // move.
                    LgMoveInstruction lgMoveInstr = new LgMoveInstruction((RsMoveInstruction)InstBefore);

                    RsTarget prevTarget = lgMoveInstr.ToPoint;

                    // This constructor overload takes two target names, the previous one and then
                    // the end target, and no motion type, unlike the other branches.
                    mInstruction = new RsMoveInstruction(lgTech, 
                                                                          Process.End.DefinitionName, 
                                                                          Process.End.TemplateName, 
                                                                          target.WorkObject.Name, 
                                                                          prevTarget.Name, 
                                                                          target.Name, 
                                                                          lgTech.ActiveTool.Name);

                    lgTech.ActivePathProcedure.Instructions.Add(mInstruction, InstBefore);
                    // Inserting behind InstBefore and then removing it leaves the new end move in
                    // InstBefore's place.
                    lgTech.ActivePathProcedure.Instructions.Remove(InstBefore);

                    LastIndex += 1;
                }
                else
                {
                    mInstruction = new RsMoveInstruction(lgTech, 
                                                                        Process.End.DefinitionName, 
                                                                        Process.End.TemplateName, 
                                                                        Process.End.MotionType, 
                                                                        target.WorkObject.Name, 
                                                                        target.Name, 
                                                                        lgTech.ActiveTool.Name);

                    if (InstBefore == null)
                    {
                        lgTech.ActivePathProcedure.Instructions.Add(mInstruction);
                    }
                    else
                    {
                        lgTech.ActivePathProcedure.Instructions.Add(mInstruction, InstBefore);
                    }

                    LastIndex += 1;
                }
                // A depart is added under the same conditions as the approach: a new weld, a
                // depart definition in the process, and a non-zero AppDepOffset.
                if (NewWeld && Process.Depart != null && AppDepOffset.Length() > 0)
                {
                    // As with the approach, the depart target starts at the same pose as the end
                    // target and is placed relative to it by SetAppDepPoint.
                    RsTarget depTarget = lgTask.CreateTarget(RefFrame,
                                                               Offset,
                                                               AngleXYS,
                                                               ConfigSetting,
                                                               Consts.nTypeWeldTarg_Dep);

                    RsMoveInstruction depInstruction = new RsMoveInstruction(lgTech,
                                                                            Process.Depart.DefinitionName,
                                                                            Process.Depart.TemplateName,
                                                                            Process.Depart.MotionType,
                                                                            depTarget.WorkObject.Name,
                                                                            depTarget.Name,
                                                                            lgTech.ActiveTool.Name);

                    // The depart is inserted after the end move, whichever branch created that
                    // move.
                    lgTech.ActivePathProcedure.Instructions.Add(depInstruction, mInstruction);

                         LgTarget lgTarget = new LgTarget(depTarget);
                    lgTarget.SetAppDepPoint(target, AppDepOffset, false);

                    LastIndex += 1;

                    // Returning the depart move makes it the anchor for the next insertion;
                    // without a depart, the end move is returned instead.
                    return depInstruction;
                }
                else
                {
                    return mInstruction;
                }
            }
            else
            {
                // Any InstructionType other than ProcStart and ProcEnd is handled as a via point;
                // no approach, depart or seam name is added here.
                RsTarget viaTarget = lgTask.CreateTarget(RefFrame, 
                                                                     Offset, 
                                                                     AngleXYS,
                                                                     ConfigSetting,
                                                                     Consts.nTypeWeldTarg_Via);
                RsMoveInstruction viaInstruction;
                // Same replacement rule as the end branch: for a linear, non-circle via that
                // follows another instruction, the previous ToPoint and the via target form one
                // move that takes InstBefore's place, and InstBefore must be a move instruction.
                if(MotionType == Consts.LINEAR && IsCircTarget == false
                    && InstBefore != null)
                {
                    LgMoveInstruction lgMoveInstr = new LgMoveInstruction((RsMoveInstruction)InstBefore);

                    RsTarget prevTarget = lgMoveInstr.ToPoint;

                    viaInstruction = new RsMoveInstruction(lgTech, 
                                                                        Process.Via.DefinitionName, 
                                                                        Process.Via.TemplateName, 
                                                                        viaTarget.WorkObject.Name, 
                                                                        prevTarget.Name, 
                                                                        viaTarget.Name, 
                                                                        lgTech.ActiveTool.Name);

                    lgTech.ActivePathProcedure.Instructions.Add(viaInstruction, InstBefore);
                    lgTech.ActivePathProcedure.Instructions.Remove(InstBefore);

                    LastIndex += 1;
                }
                else
                {
                    viaInstruction = new RsMoveInstruction(lgTech, 
                                                                        Process.Via.DefinitionName, 
                                                                        Process.Via.TemplateName, 
                                                                        Process.Via.MotionType, 
                                                                        viaTarget.WorkObject.Name, 
                                                                        viaTarget.Name, 
                                                                        lgTech.ActiveTool.Name);

                    if (InstBefore == null)
                    {
                        lgTech.ActivePathProcedure.Instructions.Add(viaInstruction);
                    }
                    else
                    {
                        lgTech.ActivePathProcedure.Instructions.Add(viaInstruction, InstBefore);
                    }

                    LastIndex += 1;
                }
                // The via move is returned in both cases, so it becomes the caller's next anchor.
                return viaInstruction;
            }
    	}
        #endregion




        #region ***** Method - Private Static  *****

        /// <summary>
        /// Returns false for tool, work object, joint target and robot target types, so
        /// CopyInstructionArg never copies them and each destination keeps its own tool, frame and
        /// position. Every other type, including an empty string, returns true.
        /// </summary>
        private static bool NeedToCopyValueOfThisType(string DataType)
        {
            if (DataType == "tooldata" ||
                   DataType == "wobjdata" ||
                   DataType == "jointtarget" ||
                   DataType == "robtarget")
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
