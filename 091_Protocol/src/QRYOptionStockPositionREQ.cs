/*
 * Defines the request message for an option stock position query, code 61007. Its only field of
 * its own is the internal fund account number, an Int64 stored after the base fields.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;
#endregion

namespace Protocol
{
// 期权股票持仓查询
[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
public sealed class QRYOptionStockPositionREQ : BusinessMessage<QRYOptionStockPositionREQ>
{
    public const uint MSGCODE = 61007;
    static QRYOptionStockPositionREQ()
    {
	lock(FieldTagNums.SyncRoot)
	{	
		if(FieldTagNums.Count == 0)
		{
			FieldTagNums.AddRange (GetBaseFieldTags ());
			// The single account tag follows the base tags, so the property below reads it from
			// slot 5.
			FieldTagNums.AddRange
			(
				new List<ushort> { 
				FieldNumbers.InternalAcctId,	
				}
			);
		}
	}
    }

    public QRYOptionStockPositionREQ() : base(MSGCODE){}

    protected override object NewObject()
    {
        return new QRYOptionStockPositionREQ();
    } 

    // 资金账户系统编号
    [DataMember(EmitDefaultValue = false, Order = 5)]
    public Int64Field InternalAcctId
    {
        get { return (Int64Field)StaticFields[5]; }
        set { SetStaticFieldValue(5, value); }
    }
}
}
