/*
 * Holds descriptive data for one kind of board object: its category from the nested enum, plus a
 * name and a symbol string.
 */
namespace v1
{
    public class BoardObjectType
    {
        public BoardObjectType()
        {
        }

        public enum ObjectType
        {
            Tile,
            Cube,
            Obstacle,
            Portal,
            Teleport,
            MineFactory,
        }

        public BoardObjectType.ObjectType DataType { get; set; }

        public string Name { get; set; }

        public string Symbol { get; set; }
    }
}
