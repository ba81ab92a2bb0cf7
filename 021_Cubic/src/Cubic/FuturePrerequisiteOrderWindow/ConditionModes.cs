/*
 * Defines condition kinds and comparison and logical operators for prerequisite order conditions,
 * where each operator class passes a symbol and a label to ModeBase, and ModeFactory holds one
 * shared instance of four of them.
 */
namespace Cubic.FuturePrerequisiteOrderWindow
{
    /// <summary>
    /// Members count up from Default=0, so Compare is 1 and DiffRate is 4, and reordering them
    /// changes those numbers.
    /// </summary>
    enum ConditionType
    {
        Default=0,
        Compare,
        TotalKnockQty,
        Diff,
        DiffRate,
    }

    public enum ConditionMode
    {      
        Grade,          //大于5.12
        Less,           //小于5.12
        GradeAndeEqual, //大于等于5.12
        LessAndEqual,   //小于等于5.12

        And,            //最新价格<5.12&&最新价格<02Y003|buy+1 
        Or,             //最新价格<5.12||最新价格<02Y003|buy+1    
        NullValue       //空
    }
    public  class ModeFactory
    {
        public ModeFactory()
        {
        }

        /// <summary>
        /// Runs once before any static member is first read, so all four properties hold instances
        /// unless a caller assigns over them through the public setters.
        /// </summary>
        static ModeFactory()
        {
            _And = new And();
            _Or = new Or();
            _GradeOrEqual = new GradeOrEqual();
            _LessOrEqual = new LessOrEqual();          
        }

        public static  And _And { get; set; }
        public static  Or _Or { get; set; }        
        public static  GradeOrEqual _GradeOrEqual { get; set; }
        public static  LessOrEqual _LessOrEqual { get; set; }


    }

    public class Or : ModeBase
    {
        public Or()
            : base("||", "OR")
        {

        }
    }

    public class And : ModeBase
    {

        public And()
            : base("&&", "AND")
        {

        }
    }

    public class GradeOrEqual : ModeBase
    {

        public GradeOrEqual()
            : base(">=", "GradeOrEqual")
        {

        }
    }

    public class LessOrEqual : ModeBase
    {

        public LessOrEqual()
            : base("<=", "LessOrEqual")
        {

        }
    }
}
