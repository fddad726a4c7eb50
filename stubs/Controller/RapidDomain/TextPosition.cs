// Stand-in for the robot controller's PC API: a 1-based row and column in module text.
namespace ABB.Robotics.Controllers.RapidDomain
{
    public struct TextPosition
    {
        public int Row;
        public int Column;

        public TextPosition(int row, int column)
        {
            Row = row;
            Column = column;
        }
    }
}
