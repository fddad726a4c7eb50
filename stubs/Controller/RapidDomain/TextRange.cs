// Stand-in for the robot controller's PC API: a span of module text by 1-based row and column; -1 means to the end.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public struct TextRange
    {
        public TextPosition Begin;
        public TextPosition End;

        public TextRange(int beginRow, int beginColumn, int endRow, int endColumn)
        {
            Begin = new TextPosition(beginRow, beginColumn);
            End = new TextPosition(endRow, endColumn);
        }
    }
}
