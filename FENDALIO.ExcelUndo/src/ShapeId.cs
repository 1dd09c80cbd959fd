/*
 * Identifies a shape by its numeric ID and its name, and ToString joins the two into a lookup key.
 */
namespace FENDALIO.ExcelUndo
{
    internal class ShapeId
    {
        public string _name;
        public int _id;

        public ShapeId(int id, string name)
        {
            _name = name;
            _id = id;
        }

        public override string ToString()
        {
            // For example, ID 12 and name "Oval 3" give "X412Oval 3".
            return string.Format("X4{0}{1}", _id, _name);
        }
    }
}
