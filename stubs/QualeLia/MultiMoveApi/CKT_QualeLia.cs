// Stand-in for the library's multi-move object: the move-to operation only creates it.
namespace QualeLia.MultiMove.API
{
    public class CKT_QualeLia
    {
    }
}
