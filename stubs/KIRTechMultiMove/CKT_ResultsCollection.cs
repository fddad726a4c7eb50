// Stand-in for the multi-move library's result list handed to a warning handler.
using System.Collections.Generic;

namespace KIRTech.MultiMove.API
{
    public class CKT_ResultsCollection : List<string>
    {
    }
}
