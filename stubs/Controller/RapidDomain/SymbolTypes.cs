// Stand-in for the robot controller's PC API: kinds of RAPID symbols, combinable as flags.
using System;

namespace ABB.Robotics.Controllers.RapidDomain
{
    [Flags]
    public enum SymbolTypes
    {
        None = 0,
        Constant = 1,
        Variable = 2,
        Persistent = 4,
        Function = 8,
        Procedure = 16,
        Trap = 32,
        Module = 64,
        Task = 128,
        /// <summary>Data declared LOCAL to its module.</summary>
        LocalVariable = 256,
        Data = Constant | Variable | Persistent,
        RapidData = Data,
        PersistentVariable = Persistent,
        ConstantVariable = Constant | Variable,
        Routine = Function | Procedure | Trap,
        RapidRoutine = Routine,
        All = Data | Routine | Module | Task
    }
}
