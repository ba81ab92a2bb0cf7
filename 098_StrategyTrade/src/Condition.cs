using System.Xml.Serialization;

namespace StrategyTrade
{
	/// <summary>
	/// 判断条件活动
	/// </summary>
	public class Condition : Activity
	{
		/// <summary>
		/// 判断结果
		/// </summary>
		public bool Result { get; protected set; }

		/// <summary>
		/// 初始化
		/// </summary>
		protected internal override void Initialize()
		{
			// Result is reset before base initialization, so a re-run starts out false.
			this.Result = false;
			base.Initialize();
		}

		/// <summary>
		/// 执行
		/// </summary>
		protected internal override ActivityState Execute(ActivityExecutionContext context)
		{
			this.Result = true;
			return base.Execute(context);
		}
	}

	/// <summary>
	/// 用于条件判断为true的情况
	/// </summary>
	public sealed class TrueCondition : Condition
	{
		/// <summary>
		/// 执行
		/// </summary>
		protected internal override ActivityState Execute(ActivityExecutionContext context)
		{
			// The value is set before the base Execute runs, and the base returns the resulting
			// state.
			this.Result = true;
			return base.Execute(context);
		}
	}

	/// <summary>
	/// 用于判断为false的情况
	/// </summary>
	public sealed class FalseCondition : Condition
	{
		/// <summary>
		/// 执行
		/// </summary>
		protected internal override ActivityState Execute(ActivityExecutionContext context)
		{
			// The value is set after the base Execute runs, and the state returned by the base is
			// passed on.
			var state = base.Execute(context);
			this.Result = false;
			return state;
		}
	}
}
