using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace StrategyTrade.Interfaces
{
    /// <summary>
    /// 委托单工厂类
    /// </summary>
    public abstract class OrderFactoryBase
    {
        /// <summary>
        /// 创建委托单
        /// </summary>
        /// <param name="strategy">相关的交易策略</param>
        /// <returns></returns>
        public abstract OrderBase CreateOrder(TradeStrategy strategy);
    }

    /// <summary>
    /// 委托的基础包
    /// </summary>
    public abstract class OrderBase : IDisposable
    {
        /// <summary>
        /// 此次委托的所有错误信息
        /// </summary>
        /// <returns></returns>
        public abstract IEnumerable<TradeError> GetErrors();

        /// <summary>
        /// 获取所有委托项
        /// </summary>
        /// <returns></returns>
        public abstract IEnumerable<OrderItemBase> GetOrderItems();

        /// <summary>
        /// 相关的交易策略
        /// </summary>
        protected TradeStrategy TradeStrategy;

        /// <summary>
        /// 指示此次委托是否成功入账/成交
        /// </summary>
        public abstract bool IsOrderSuccess { get; }

        /// <summary>
        /// 指示此次委托是否被撤单了
        /// </summary>
        public abstract bool IsOrderCanceled { get; }

        /// <summary>
        /// 该委托的状态
        /// </summary>
        public abstract OrderState State { get; }

        /// <summary>
        /// 发起委托
        /// </summary>
        /// <param name="barNum">当前截面</param>
        /// <param name="account">交易账户</param>
        /// <param name="serverCode">股票代码，如：000745</param>
        /// <param name="bsFlag">买/卖标识</param>
        /// <param name="orderQty">委托数量</param>
        /// <param name="opt">定价类型</param>
        /// <param name="price">委托价格</param>
        /// <param name="marketOrderFlag">价格时间优先标识</param>
        /// <param name="ocFlag">开平标识</param>
        /// <param name="confirm">是否需要确认</param>
        /// <param name="timeout">超时时间(单位：秒)</param>
        public abstract void Order(int barNum, AccountBase account, string serverCode, Char bsFlag, long orderQty, OrderPriceType opt, double price, Char marketOrderFlag, Char ocFlag, Boolean confirm, Int32 timeout);

        /// <summary>
        /// 委托状态改变事件
        /// </summary>
        public event Action<OrderBase> StateChanged;

        /// <summary>
        /// 某个委托项更新事件
        /// </summary>
        public event Action<OrderItemBase> OrderItemUpdate;

        /// <summary>
        /// 初始化类型
        /// </summary>
        /// <param name="strategy">相关的交易策略</param>
        public OrderBase(TradeStrategy strategy)
        {
            // Stored for subclasses; a null strategy is accepted here.
            this.TradeStrategy = strategy;
        }

        /// <summary>
        /// 触发StateChanged事件
        /// </summary>
        protected void RaiseStateChangedEvent(OrderBase sender)
        {
            if (StateChanged != null)
                StateChanged(sender);
        }

        /// <summary>
        /// 触发OrderItemUpdate事件
        /// </summary>
        /// <param name="oib"></param>
        protected void RaiseOrderItemUpdateEvent(OrderItemBase oib)
        {
            if (OrderItemUpdate != null)
                OrderItemUpdate(oib);
        }

        /// <summary>
        /// 撤单
        /// </summary>
        public abstract void Withdraw();

        /// <summary>
        /// 释放自身资源
        /// </summary>
        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// 委托撤单错误
    /// </summary>
    public class TradeError
    {
        /// <summary>
        /// 获取错误码
        /// </summary>
        public string ErrCode { get; protected internal set; }

        /// <summary>
        /// 获取错误消息
        /// </summary>
        public string ErrMsg { get; protected internal set; }

        /// <summary>
        /// Both values are stored as given, null included.
        /// </summary>
        public TradeError(string code, string message)
        {
            ErrCode = code;
            ErrMsg = message;
        }
    }

    /// <summary>
    /// 委托组合中的委托项
    /// </summary>
    public abstract class OrderItemBase
    {
        /// <summary>
        /// 包含原始的委托参数,引擎里面没有使用这个参数，只用于交易委托中缓存自定义的数据
        /// </summary>
        protected Dictionary<string, object> Flags = new Dictionary<string, object>();

        /// <summary>
        /// 标识一个自定义的属性
        /// </summary>
        /// <param name="name">属性名称</param>
        /// <param name="value">属性值</param>
        public virtual void AddFlag(string name, object value)
        {
            // Adds or overwrites; contrast EditFlag, which changes only names already present.
            Flags[name] = value;
        }

        /// <summary>
        /// 获取指定的属性，默认返回null
        /// </summary>
        /// <param name="name">属性名称</param>
        /// <returns>指定的自定义属性值或null</returns>
        public virtual object GetFlag(string name)
        {
            object v;
            // A missing name and a name stored with a null value both return null.
            if (Flags.TryGetValue(name, out v))
            {
                return v;
            }
            return null;
        }

        /// <summary>
        /// 编辑某个自定义的属性
        /// </summary>
        /// <param name="name">属性名称</param>
        /// <param name="value">属性值</param>
        public virtual void EditFlag(string name, object value)
        {
            // Unknown names are ignored rather than added, so a flag must first be created with
            // AddFlag.
            if (!Flags.ContainsKey(name))
                return;
            Flags[name] = value;
        }

        /// <summary>
        /// 关联的账户
        /// </summary>
        public abstract AccountBase Account { get; }

        /// <summary>
        /// 交易所ID
        /// </summary>
        public abstract char ExchId { get; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public abstract string StkId { get; }

        /// <summary>
        /// 买卖标识
        /// </summary>
        public abstract char BSType { get; }

        /// <summary>
        /// 开平标识0 = 开仓,1 = 平仓
        /// </summary>
        public abstract char OCFlag { get; }

        /// <summary>
        /// 该委托项的总委托量
        /// </summary>
        public abstract long TotalOrderQty { get; }

        /// <summary>
        /// 初始委托数量
        /// </summary>
        public abstract long OrigOrderQty { get; }

        /// <summary>
        /// 该委托项的委托价格
        /// </summary>
        public abstract double OrderPrice { get; }

        /// <summary>
        /// 总成交量
        /// </summary>
        public abstract long TotalKnockQty { get; }

        /// <summary>
        /// 未成交量
        /// </summary>
        public abstract long UnKnockQty { get; }

        /// <summary>
        /// 该委托项总撤单量
        /// </summary>
        public abstract long WithdrawQty { get; }

        /// <summary>
        /// 该委托项的总成交金额
        /// </summary>
        public abstract double TotalKnockAmt { get; }

        /// <summary>
        /// 该委托项的成交平均价格
        /// </summary>
        public abstract double KnockAvgPrice { get; }

        /// <summary>
        /// 指示是否正在撤单中
        /// </summary>
        public abstract bool IsWithdrawing { get; }

        /// <summary>
        /// 指示是否完成
        /// </summary>
        public abstract bool IsComplete { get; }

        /// <summary>
        /// 关联的错误信息
        /// </summary>
        public abstract string ErrorMsg { get; }

        /// <summary>
        /// 撤回该委托项
        /// </summary>
        public abstract void Withdraw();

        /// <summary>
        /// 指示是否可以进行撤单
        /// </summary>
        /// <returns></returns>
        public abstract bool CanWithdrawOrder();

        /// <summary>
        /// 指示是否可以进行成交
        /// </summary>
        /// <returns></returns>
        public abstract bool CanFillOrder();

        /// <summary>
        /// 委托成交 
        /// 该方法是一个非阻塞方法,通过StateChanged事件返回委托执行的结果
        /// </summary>
        /// <param name="opt">委托定价类型</param>
        /// <param name="price">委托价格</param>
        /// <param name="mktOrderFlg">价格时间优先</param>
        public abstract void FillOrder(OrderPriceType opt, double price, char mktOrderFlg = ' ');
    }
}
