/*
 * Declares the SymbolPair row model and the version-0 schema steps that create its table. The
 * model's two key columns, SequenceNo then PairCode, match the table's composite primary key in
 * the same order.
 */
using System;
using BLToolkit.DataAccess;
using BLToolkit.Validation;
using QuadeRia.Common.Database;

namespace PairsTradingWindow.Entity
{
    public class SYMBOLPAIR : ModelBase<SYMBOLPAIR>
    {
        [PrimaryKey(0), Required] public int SequenceNo { get; set; }
        [PrimaryKey(1), Required] public int PairCode { get; set; }
        public SYMBOLPAIR()
        {
        }
    }
    public class SymbolPairDBUpdater : DBUpdater
    {
        static SymbolPairDBUpdater()
        {
            Actions[typeof(SymbolPairDBUpdater)] = new System.Collections.Generic.List<UpdateAction>();

            Versions[typeof(SymbolPairDBUpdater)] = 0;

            #region Version 0

            // OperatingRecord is keyed on OccurTime alone, so two records with the same time
            // cannot both be stored.
            AddUpdateAction(typeof(SymbolPairDBUpdater) ,
                         @"CREATE TABLE OperatingRecord(
ArbitrageNo int NOT NULL,
OccurTime datetime NOT NULL,
PairsName string NOT NULL,
Operation string NOT NULL,
PRIMARY KEY (OccurTime)
);");

            AddUpdateAction(typeof(SymbolPairDBUpdater),
                         @"CREATE TABLE SymbolPair(
SequenceNo int NOT NULL,
PairCode int NOT NULL,
PRIMARY KEY (SequenceNo,PairCode)
);");

            #endregion

        }
    }

}
