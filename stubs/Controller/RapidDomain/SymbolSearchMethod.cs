// Stand-in for the robot controller's PC API: where a symbol search looks.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public enum SymbolSearchMethod
    {
        Block,
        Scope,
        AllSymbols
    }
}
