
/*
 * The static constructor creates one And, Or, GradeOrEqual and LessOrEqual instance before first
 * use, so these properties are shared and are never null unless reassigned.
 */
namespace Cubic.StockConditionOrderWindow
{
    public class ModeFactory
    {
        static ModeFactory()
        {
            _And = new And();
            _Or = new Or();
            _GradeOrEqual = new GradeOrEqual();
            _LessOrEqual = new LessOrEqual();
        }

        public static And _And { get; set; }
        public static Or _Or { get; set; }
        public static GradeOrEqual _GradeOrEqual { get; set; }
        public static LessOrEqual _LessOrEqual { get; set; }
    }
}
