/*
 * Maps the strategy-trading tables to BLToolkit entity classes and registers the SQL that creates
 * them. Each class names its table through TableName, marks its key columns with PrimaryKey
 * ordinals and carries Required and MaxLength validation attributes that match the column widths
 * in the script. EADBUpdater's static constructor puts a single script that creates every table
 * into DBUpdater's shared, type-keyed tables of update actions and versions. Properties map to
 * columns by name, so the column lists in that script must be kept in step with the classes above.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using BLToolkit.Data;
using BLToolkit.DataAccess;
using QuadeRia.Common.Database;
using BLToolkit.Validation;

namespace StrategyTrade
{
    #region STRATEGYTEMPLATE struct

    /// <summary>
    /// Stored strategy templates; Xml maps to a text column, so it has no MaxLength, while
    /// Description maps to varchar(500) and is optional.
    /// </summary>
    [TableName(Name = "StrategyTemplate")]
    public class STRATEGYTEMPLATE:ModelBase<STRATEGYTEMPLATE>
    {
        /// <summary>
        /// PrimaryKey ordinals 0 to 2 fix the order of the composite key and must match PRIMARY KEY
        /// (AuthCode, SymbolType, Name) in the script.
        /// </summary>
        [PrimaryKey(0)][Required][MaxLength(50)]public string		AuthCode		{ get; set; }
        [PrimaryKey(1)][Required]                public int		    SymbolType 		{ get; set; }
        [PrimaryKey(2)][Required][MaxLength(50)]public string		Name		    { get; set; }
        [Required]                               public DateTime	CreatedTime		{ get; set; }
        [Required]                               public string		Xml		        { get; set; }
                                                 public string		Description		{ get; set; }
    }

    #endregion
    
    #region STRATEGYTRADESEQUANCE struct

    /// <summary>
    /// Maps StrategyTradeSequance: per AuthCode the last ComboNo and DetailNo given out.
    /// </summary>
    [TableName(Name = "StrategyTradeSequance")]
    public class STRATEGYTRADESEQUANCE:ModelBase<STRATEGYTRADESEQUANCE>
    {
        /// <summary>
        /// AuthCode alone is the key, so each AuthCode has at most one row; the two counters are
        /// plain bigint columns with no default in the script.
        /// </summary>
        [PrimaryKey(0)][Required][MaxLength(50)]public string		AuthCode		        { get; set; }
                                                 public long		ComboStrategySequance 	{ get; set; }
                                                 public long		DetailStrategySequance	{ get; set; }
    }

    #endregion

    #region STRATEGY struct

    /// <summary>
    /// One row per strategy combination, keyed by AuthCode plus ComboNo; the detail, log and trade
    /// tables below carry the same AuthCode and ComboNo columns.
    /// </summary>
    [TableName(Name = "Strategy")]
    public class STRATEGY:ModelBase<STRATEGY>
    {
        [PrimaryKey(0)][Required][MaxLength(50)]public string		AuthCode		{ get; set; }
        [PrimaryKey(1)][Required]                public long		ComboNo 		{ get; set; }
        [Required]                               public string		StkId		    { get; set; }
        [Required]                               public long		AcctId	    	{ get; set; }
        [Required]                               public DateTime	CreatedTime		{ get; set; }
                                                 /// <summary>
                                                 /// FinishiedTime is a non-nullable DateTime without
                                                 /// Required, so an object whose finish time is never
                                                 /// set holds DateTime.MinValue.
                                                 /// </summary>
                                                 public DateTime	FinishiedTime	{ get; set; }
        /// <summary>
        /// Mapped to the Xml text column of the Strategy table in the script.
        /// </summary>
        [Required]                               public string		XML		        { get; set; }
                                                 public int	        RunAt	        { get; set; }
    }

    #endregion

    #region STRATEGYDETAIL struct

    /// <summary>
    /// Detail rows are keyed by AuthCode and DetailNo, not by ComboNo, so a DetailNo must be unique
    /// across all combinations of one AuthCode; ComboNo is a plain required column naming the
    /// owning combination.
    /// </summary>
    [TableName(Name = "StrategyDetail")]
    public class STRATEGYDETAIL:ModelBase<STRATEGYDETAIL>
    {
        [PrimaryKey(0)][Required][MaxLength(50)]public string   AuthCode        { get; set; }
        [PrimaryKey(1)][Required]                public long	DetailNo		{ get; set; }
        [Required]                               public long	ComboNo			{ get; set; }
                                                 public string  Name        	{ get; set; }
                                                 public DateTime	CreatedTime		{ get; set; }
                                                 public DateTime	FinishiedTime	{ get; set; }
                                                 public int	    Status        	{ get; set; }
                                                 /// <summary>
                                                 /// Parameters is limited to 255 characters by its
                                                 /// column and Memo to 500, with no MaxLength
                                                 /// attribute here.
                                                 /// </summary>
                                                 public string  Parameters   	{ get; set; }
                                                 public string  Memo         	{ get; set; }
	}
	
	#endregion

    #region STRATEGYLOG struct

    /// <summary>
    /// Strategy event log; the key is a generated sequence number rather than AuthCode, so many
    /// rows may share one AuthCode, ComboNo and DetailNo.
    /// </summary>
    [TableName(Name = "StrategyLog")]
    public class STRATEGYLOG:ModelBase<STRATEGYLOG>
    {
        /// <summary>
        /// Identity marks SequenceNo as generated by the database through the AUTOINCREMENT column
        /// of the script rather than set by the caller.
        /// </summary>
        [PrimaryKey(0)][Required][Identity] public long  SequenceNo   { get; set; }
        [Required][MaxLength(50)]           public string AuthCode    { get; set; }
        [Required]                          public long	  ComboNo     { get; set; }
        [Required]                          public long	  DetailNo    { get; set; }
        [Required]                          public DateTime	OccurTime   { get; set; }
                                            public int	    Level     	{ get; set; }
                                            public int	    Category  	{ get; set; }
                                            public string	Content   	{ get; set; }
    }

    #endregion
    
    #region STRATEGYTRADEINFO struct

    /// <summary>
    /// One row per traded strategy detail, recording started, triggered, order and knock times with
    /// their prices and quantities; AuthCode, ComboNo and DetailNo locate the detail.
    /// </summary>
    [TableName(Name = "StrategyTradeInfo")]
    public class STRATEGYTRADEINFO:ModelBase<STRATEGYTRADEINFO>
    {
        [PrimaryKey(0)][Required][Identity]public long	    SequenceNo		{ get; set; }
        [Required][MaxLength(50)]          public string	AuthCode		{ get; set; }
        [Required]                         public long	    ComboNo			{ get; set; }
        [Required]                         public long	    DetailNo		{ get; set; }
                                           public string	StrategyName	{ get; set; }
                                           public string	StkId			{ get; set; }
                                           public long	    AcctId		    { get; set; }
                                           public DateTime	StartedTime		{ get; set; }
                                           /// <summary>
                                           /// Prices are double properties mapped to decimal(12,3)
                                           /// columns in the script.
                                           /// </summary>
                                           public double	TriggerPrice	{ get; set; }
                                           public DateTime	TriggeredTime	{ get; set; }
                                           /// <summary>
                                           /// BSFlag and OCFlag are single chars here, stored in
                                           /// varchar(1) columns; STRATEGYTRADINGLOG maps the same
                                           /// columns as strings.
                                           /// </summary>
                                           public char      BSFlag			{ get; set; }
                                           public char      OCFlag			{ get; set; }
                                           public double	OrderPrice		{ get; set; }
                                           public int	    OrderQty		{ get; set; }
                                           public DateTime	OrderTime		{ get; set; }
                                           public double	KnockPrice		{ get; set; }
                                           public int 	    KnockQty	    { get; set; }
                                           public DateTime	FinishiedTime	{ get; set; }
    }

    #endregion

    #region STRATEGYTRADINGLOG struct

    /// <summary>
    /// Per-order trading log with the same key scheme as StrategyLog: a generated SequenceNo, with
    /// AuthCode, ComboNo and DetailNo as required plain columns.
    /// </summary>
    [TableName(Name = "StrategyTradingLog")]
    public class STRATEGYTRADINGLOG:ModelBase<STRATEGYTRADINGLOG>
    {
        [PrimaryKey(0)][Required][Identity]public long	    SequenceNo		{ get; set; }
        [Required][MaxLength(50)]          public string    AuthCode		{ get; set; }
        [Required]                         public long	    ComboNo			{ get; set; }
        [Required]                         public long	    DetailNo		{ get; set; }
                                           public string	StrategyName	{ get; set; }
                                           public DateTime	OrderTime		{ get; set; }
                                           public long	    AcctId		    { get; set; }
                                           public string	StkId			{ get; set; }
                                           public string	BSFlag			{ get; set; }
                                           public string	OCFlag			{ get; set; }
                                           public double	OrderPrice		{ get; set; }
                                           public int	    OrderQty		{ get; set; }
                                           public double	KnockPrice		{ get; set; }
                                           public int 	    KnockQty	    { get; set; }
    }

    #endregion
    
    #region EADBUpdater
    
    /// <summary>
    /// Holds the creation step for the strategy tables, registered under its own type in the tables
    /// it inherits from DBUpdater.
    /// </summary>
    public class EADBUpdater:DBUpdater
    {
        /// <summary>
        /// Runs once, before the type is first used, so the entries below exist before any code
        /// reads this type's actions or version.
        /// </summary>
        static EADBUpdater()
        {
            // The action list and the starting version 0 are set under the EADBUpdater key first,
            // and only then is the script added with that same key.
            Actions[typeof(EADBUpdater)] = new List<UpdateAction>();
            Versions[typeof(EADBUpdater)] = 0;

            // All eight tables come from one semicolon-separated script passed in a single
            // AddUpdateAction call; the INTEGER PRIMARY KEY AUTOINCREMENT columns use SQLite
            // syntax and back the Identity properties above.
            AddUpdateAction(typeof (EADBUpdater),
@"CREATE TABLE StrategyTradeSequance(
AuthCode varchar(50) PRIMARY KEY NOT NULL,
ComboStrategySequance bigint,
DetailStrategySequance bigint
);

CREATE TABLE StrategyScript(
AuthCode varchar(50),
SymbolType int,
Flag int,
Name varchar(50),
CreatedTime datetime,
Script varchar(4096),
Password varchar(50),
Description varchar(500),

PRIMARY KEY (AuthCode, SymbolType, Flag, Name) 
);

CREATE TABLE StrategyTemplate(
AuthCode varchar(50),
SymbolType int,
Name varchar(50),
CreatedTime datetime,
Xml text,
Description varchar(500),

PRIMARY KEY (AuthCode, SymbolType, Name)
);

CREATE TABLE Strategy(
AuthCode varchar(50),
ComboNo bigint,
StkId varchar(10),
AcctId bigint,
CreatedTime datetime,
FinishiedTime datetime,
Xml text,
RunAt int,

PRIMARY KEY (AuthCode, ComboNo) 
);

CREATE TABLE StrategyDetail(
AuthCode varchar(50),
DetailNo bigint,
ComboNo bigint,
Name varchar(50),
Status int,
CreatedTime datetime,
FinishiedTime datetime,
Parameters varchar(255),
Memo varchar(500),

PRIMARY KEY (AuthCode, DetailNo) 
);

CREATE TABLE StrategyLog(
SequenceNo INTEGER PRIMARY KEY AUTOINCREMENT,
AuthCode varchar(50),
ComboNo bigint,
DetailNo bigint,
OccurTime datetime,
Level int,
Category int,
Content varchar(500)
);

CREATE TABLE StrategyTradeInfo(
SequenceNo INTEGER PRIMARY KEY AUTOINCREMENT,
AuthCode varchar(50),
ComboNo bigint,
DetailNo bigint,
StrategyName varchar(50),
StkId varchar(10),
AcctId bigint,
StartedTime datetime,
TriggerPrice decimal(12,3),
TriggeredTime datetime,
BSFlag varchar(1),
OCFlag varchar(1),
OrderPrice decimal(12,3),
OrderQty int,
OrderTime datetime,
KnockPrice decimal(12,3),
KnockQty int,
FinishiedTime datetime
);

CREATE TABLE StrategyTradingLog(
SequenceNo INTEGER PRIMARY KEY AUTOINCREMENT,
AuthCode varchar(50),
ComboNo bigint,
DetailNo bigint,
StrategyName varchar(50),
AcctId bigint,
StkId varchar(10),
OrderTime datetime,
BSFlag varchar(1),
OCFlag varchar(1),
OrderPrice decimal(12,3),
OrderQty int,
KnockPrice decimal(12,3),
KnockQty int
);");
        }
    }

    #endregion
}
