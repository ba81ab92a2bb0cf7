/*
 * Maps rows of the GraphicInfo table in the user database to GRAPHICINFO objects. Before the type
 * is first used, its static constructor has DBHelper bring the table schema up to date through the
 * nested updater, which supplies the CREATE TABLE script. SequenceNo is an auto-incremented key,
 * and Pos2 to Pos4 may be left empty.
 */
using QuadeRia.Common.Database;
using BLToolkit.Validation;
using BLToolkit.DataAccess;
using Cubic.GlobalInfo;

namespace Cubic.TechnicalAnalysis.DBModels
{
    [TableName(Name = "GraphicInfo")]
    internal class GRAPHICINFO : ModelBase<GRAPHICINFO>
    {
        static GRAPHICINFO()
        {
            DBHelper.UpdateTableSchema<GraphicInfoUpdater>(GlobalContext.UserContext.UserDB);
        }
    
        [Required]
        [Identity]
        [PrimaryKey(0)]
        public int SequenceNo{get;set;}
        
        [Required]
        public string ServerCode{get;set;}

        [Required]
        public string Period{get;set;}

        [Required]
        public string GraphicType{get;set;}

        [Required]
        public string Pos0 { get; set; }        

        [Required]
        public string Pos1 { get; set; }

        public string Pos2 { get; set; }

        public string Pos3 { get; set; }

        public string Pos4 { get; set; }        

        internal class GraphicInfoUpdater : DBPartUpdater<GraphicInfoUpdater>
        {
            static GraphicInfoUpdater()
            {
                // Both dictionaries are keyed by updater type, so this updater's action list and
                // version are reset before its script is added.
                Actions[typeof(GraphicInfoUpdater)] = new System.Collections.Generic.List<UpdateAction>();
                Versions[typeof(GraphicInfoUpdater)] = 0;

                #region UpdateAction

                #region 修改对象:GraphicInfo
                AddUpdateAction(typeof(GraphicInfoUpdater), @"CREATE TABLE GraphicInfo(
SequenceNo INTEGER PRIMARY KEY AUTOINCREMENT,
ServerCode varchar(35) NOT NULL,
Period varchar(10),
GraphicType varchar(20),
Pos0 varchar(10),
Pos1 varchar(10),
Pos2 varchar(10),
Pos3 varchar(10),
Pos4 varchar(10)
);");

                #endregion

                #endregion

            }
        }
    }
}
