/*
 * Defines request message 82001, a paged stock screen. Page size and page number pick the slice of
 * results, and the other fields set filters on volume ratio, turnover, change, amplitude, listing
 * streak, price-earnings range and two flags. The message carries no group, only scalar properties
 * in slots 5 to 17, which follow the tag order registered in the static constructor. Unset fields
 * are null and are left out of serialization because EmitDefaultValue is false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using Protocol;

namespace Protocol 
{
	#region QryGriddleREQ
	/// <summary>
	///P0957:龙虎榜选股请求 [82001] QryGriddleREQ
	/// </summary>
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class QryGriddleREQ : BusinessMessage<QryGriddleREQ>
	{
		public const uint MSGCODE = 82001;
		/// <summary>
		/// Adds the base tags first, then thirteen own tags whose positions give slots 5 to 17:
		/// PageSize 5, PageNum 6, and so on through SeniorExecFlag 17.
		/// </summary>
		static QryGriddleREQ()
		{
			// The SyncRoot lock and the Count check mean the tags are added only while the list is
			// empty.
			lock(((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
						FieldTagNums.AddRange(GetBaseFieldTags());
						FieldTagNums.AddRange(new List<ushort>()
						{
							FieldNumbers.PageSize,
							FieldNumbers.PageNum,
							FieldNumbers.DayKnockQtyRate,
							FieldNumbers.WeekKnockQtyRate,
							FieldNumbers.TurnOverRate,
							FieldNumbers.DayChangeRate,
							FieldNumbers.WeekChangeRate,
							FieldNumbers.DayAmplitudeRate,
							FieldNumbers.ContinuousChange,
							FieldNumbers.MinPE,
							FieldNumbers.MaxPE,
							FieldNumbers.StkValueFlag,
							FieldNumbers.SeniorExecFlag
						});

				}
			}
		}

		/// <summary>
		/// Stamps each request with 82001, while the matching answer type uses 82002.
		/// </summary>
		public QryGriddleREQ() : base( MSGCODE) { }
		protected override object NewObject()
		{
			return new QryGriddleREQ();
		}
				#region Public Properties
		/// <summary>
        ///请求Top N(default value:50)
        /// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public Int32Field PageSize
		{
			get
			{
				// An unset PageSize reads back as null here and is omitted on serialization.
				return (Int32Field)(StaticFields[5]);
			}
			set
			{
				this.SetStaticFieldValue(5, value);
			}
		}

		/// <summary>
        ///本次请求从第几遍开始，首次为1(default value:1)
        /// </summary>
		[DataMember(Order = 6, EmitDefaultValue = false)]
		public Int32Field PageNum
		{
			get
			{
				return (Int32Field)(StaticFields[6]);
			}
			set
			{
				this.SetStaticFieldValue(6, value);
			}
		}

		/// <summary>
        ///当日成交量倍比(1 = ExchTotalKnockQty % 前五日成交量均量)
        /// </summary>
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public DoubleField DayKnockQtyRate
		{
			get
			{
				return (DoubleField)(StaticFields[7]);
			}
			set
			{
				this.SetStaticFieldValue(7, value);
			}
		}

		/// <summary>
        ///交易日成交量倍比(1 = ExchTotalKnockQty % 前三十日成交量均量)
        /// </summary>
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public DoubleField WeekKnockQtyRate
		{
			get
			{
				return (DoubleField)(StaticFields[8]);
			}
			set
			{
				this.SetStaticFieldValue(8, value);
			}
		}

		/// <summary>
        ///换手过滤(1=0.1%,2=0.5%,3=0.8%,4=1%,5=1.5%,6=2%,7=3%,8=5%,9=8%,10=10%,11=15%,12=20%,13=30%,14=50%,15=80%)
        /// </summary>
		[DataMember(Order = 9, EmitDefaultValue = false)]
		public CharField TurnOverRate
		{
			get
			{
				// TurnOverRate carries a code from the table above, not the percentage itself; for
				// example, code 4 stands for 1%.
				return (CharField)(StaticFields[9]);
			}
			set
			{
				this.SetStaticFieldValue(9, value);
			}
		}

		/// <summary>
        ///当日涨幅过滤 
        /// </summary>
		[DataMember(Order = 10, EmitDefaultValue = false)]
		public DoubleField DayChangeRate
		{
			get
			{
				return (DoubleField)(StaticFields[10]);
			}
			set
			{
				this.SetStaticFieldValue(10, value);
			}
		}

		/// <summary>
        ///交易日涨幅过滤 
        /// </summary>
		[DataMember(Order = 11, EmitDefaultValue = false)]
		public DoubleField WeekChangeRate
		{
			get
			{
				return (DoubleField)(StaticFields[11]);
			}
			set
			{
				this.SetStaticFieldValue(11, value);
			}
		}

		/// <summary>
        ///当日振幅 (1=1%,2=2%,3=3%,4=5%,5=10%)
        /// </summary>
		[DataMember(Order = 12, EmitDefaultValue = false)]
		public CharField DayAmplitudeRate
		{
			get
			{
				// Amplitude is likewise a coded CharField, so code 5 selects 10%, not 5%.
				return (CharField)(StaticFields[12]);
			}
			set
			{
				this.SetStaticFieldValue(12, value);
			}
		}

		/// <summary>
        ///连续上榜(1=三日内连续上榜，2=五日内连续上榜)
        /// </summary>
		[DataMember(Order = 13, EmitDefaultValue = false)]
		public Int32Field ContinuousChange
		{
			get
			{
				// ContinuousChange is an Int32Field, unlike the other coded filters, which are
				// CharField.
				return (Int32Field)(StaticFields[13]);
			}
			set
			{
				this.SetStaticFieldValue(13, value);
			}
		}

		/// <summary>
        ///市盈率最小值(default value:-2147483648)
        /// </summary>
		[DataMember(Order = 14, EmitDefaultValue = false)]
		public DoubleField MinPE
		{
			get
			{
				// The documented defaults for MinPE and MaxPE equal the Int32 minimum and maximum,
				// held here as doubles.
				return (DoubleField)(StaticFields[14]);
			}
			set
			{
				this.SetStaticFieldValue(14, value);
			}
		}

		/// <summary>
        ///市盈率最大值(default value:2147483647)
        /// </summary>
		[DataMember(Order = 15, EmitDefaultValue = false)]
		public DoubleField MaxPE
		{
			get
			{
				return (DoubleField)(StaticFields[15]);
			}
			set
			{
				this.SetStaticFieldValue(15, value);
			}
		}

		/// <summary>
        ///价值线标志(0=低估股,1=高估股)
        /// </summary>
		[DataMember(Order = 16, EmitDefaultValue = false)]
		public CharField StkValueFlag
		{
			get
			{
				return (CharField)(StaticFields[16]);
			}
			set
			{
				this.SetStaticFieldValue(16, value);
			}
		}

		/// <summary>
        ///中管股(0=全部,1中管股,2非中管股)
        /// </summary>
		[DataMember(Order = 17, EmitDefaultValue = false)]
		public CharField SeniorExecFlag
		{
			get
			{
				return (CharField)(StaticFields[17]);
			}
			set
			{
				// Slot 17 is the last own slot and matches the last tag registered in the static
				// constructor.
				this.SetStaticFieldValue(17, value);
			}
		}
		#endregion

	}
	#endregion

}
