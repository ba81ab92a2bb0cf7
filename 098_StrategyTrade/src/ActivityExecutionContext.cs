/*
 * Runs activities as a tree of contexts, where each context wraps one Activity, links to the
 * parent context that created it and shares that parent's Workflow for service lookup.
 * ExecuteActivity creates a child context and subscribes to its closed and triggered events. It
 * then runs the activity. When the child later closes or triggers, the parent's handlers pass the
 * event on to the child's activity, together with the parent context. Parameters are stored under
 * upper-cased names, and a lookup climbs the parent chain. After CloseActivity the context is
 * disposed, and calls guarded by IsDisposed return early.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace StrategyTrade
{
	public class ActivityEventArgs : EventArgs
	{
		public Activity Activity { get; private set; }

		public ActivityEventArgs(Activity activity)
		{
			this.Activity = activity;
		}
	}

	/// <summary>
	/// 操作上下文
	/// </summary>
	public class ActivityExecutionContext : IDisposable
	{
		/// <summary>
		/// 活动关闭时触发
		/// </summary>
		protected internal event EventHandler<ActivityEventArgs> ActivityClosed;

		/// <summary>
		/// 活动触发时触发
		/// </summary>
		protected internal event EventHandler<ActivityEventArgs> ActivityTriggered;

		/// <summary>
		/// 工作流
		/// </summary>
		internal Workflow Workflow { get; private set; }

		/// <summary>
		/// 上一级上下文
		/// </summary>
		internal ActivityExecutionContext Parent { get; private set; }

		/// <summary>
		/// 当前上下文的活动
		/// </summary>
		internal Activity Activity { get; private set; }

		/// <summary>
		/// 参数名称下标存储
		/// </summary>
		protected internal Dictionary<string, object> Parameters = new Dictionary<string, object>();

		/// <summary>
		/// 初始化ActivityExecutionContext类的一个新实例
		/// </summary>
		/// <param name="workflow">工作流</param>
		/// <param name="activity">当前上下文的活动</param>
		/// <param name="parent">上一级上下文</param>
		internal ActivityExecutionContext(Workflow workflow, Activity activity, ActivityExecutionContext parent = null)
		{
			this.Workflow = workflow;
			this.Activity = activity;
			this.Parent = parent;
		}

		/// <summary>
		/// 设置参数
		/// </summary>
		public void SetParameter(string paramName, object value)
		{
			if (string.IsNullOrWhiteSpace(paramName))
			{
				return;
			}
			// Keys are upper-cased here and in every lookup, so "price" and "Price" address the
			// same entry.
			Parameters[paramName.ToUpper()] = value;
		}

		/// <summary>
		/// 参数删除
		/// </summary>
		public void RemoveParameter(string paramName)
		{
			if (string.IsNullOrWhiteSpace(paramName))
			{
				return;
			}
			// Only this context's entry is removed, so a same-named value in a parent is still
			// found by GetParameter.
			this.Parameters.Remove(paramName.ToUpper());
		}

		/// <summary>
		/// 获取参数
		/// </summary>
		public T GetParameter<T>(string paramName) where T : class
		{
			try
			{
				if (string.IsNullOrWhiteSpace(paramName))
				{
					return default(T);
				}
				object value;
				if (Parameters.TryGetValue(paramName.ToUpper(), out value))
				{
					// A stored value of another type throws InvalidCastException here, which the
					// catch below turns into null.
					return (T)value;
				}
				// A key stored with a null value returns null above and hides any parent value;
				// only a missing key falls through to the parent chain.
				if (this.Parent == null)
				{
					return default(T);
				}
				return this.Parent.GetParameter<T>(paramName);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("获取参数[{0}]发生异常，原因：{1}", paramName, ex.Message));
				return default(T);
			}
		}

		/// <summary>
		/// 生成下级的操作上下文
		/// </summary>
		public ActivityExecutionContext CreateChildActivityExecuteContext(Activity owner)
		{
			if (IsDisposed)
			{
				return null;
			}
			// The child shares this Workflow and takes this context as Parent, so it sees this
			// context's parameters through GetParameter's fallback.
			return new ActivityExecutionContext(this.Workflow, owner, this);
		}

		/// <summary>
		/// 获取服务
		/// </summary>
		public T GetService<T>() where T : IWorkflowService
		{
			if (this.Workflow == null)
			{
				return default(T);
			}
			// Workflow becomes null after Dispose, so services are no longer found once the
			// context has closed.
			return this.Workflow.GetService<T>();
		}

		/// <summary>
		/// 执行活动动作
		/// </summary>
		public void ExecuteActivity(Activity activity)
		{
			if (IsDisposed)
			{
				return;
			}
			if (activity == null)
			{
				return;
			}
			var context = CreateChildActivityExecuteContext(activity);
			context.ActivityTriggered += Context_ActivityTriggered;
			context.ActivityClosed += Context_ActivityClosed;
			// The activity gets its own child context before Execute, so it can close or trigger
			// itself later; CancelActivity also reaches the context through this property.
			activity.Context = context;
			activity.State = ActivityState.Executing;
			var flowState = activity.Execute(context);
			// Any other returned state leaves the child open until something calls CloseActivity
			// or CancelActivity on it.
			if (flowState == ActivityState.Closed)
			{
				context.CloseActivity();
			}
		}

		/// <summary>
		/// 下级活动触发时的回调
		/// </summary>
		private void Context_ActivityTriggered(object sender, ActivityEventArgs e)
		{
			var context = sender as ActivityExecutionContext;
			if (context == null || context.Activity == null)
			{
				return;
			}
			// The activity is given this parent context, not the child that raised the event.
			context.Activity.RaiseTriggeredEvent(this);
		}

		/// <summary>
		/// 下级活动关闭时的回调
		/// </summary>
		private void Context_ActivityClosed(object sender, ActivityEventArgs e)
		{
			var context = sender as ActivityExecutionContext;
			if (context == null || context.Activity == null)
			{
				return;
			}
			context.Activity.RaiseClosedEvent(this);
		}

		/// <summary>
		/// 取消活动动作
		/// </summary>
		public void CancelActivity(Activity activity)
		{
			if (IsDisposed)
			{
				return;
			}
			if (activity.State == ActivityState.Closed)
			{
				return;
			}
			try
			{
				// An activity that is only initialized is uninitialized, and the return skips the
				// CloseActivity call at the end, so no closed event is raised.
				if (activity.State == ActivityState.Initialized)
				{
					activity.Uninitialize();
					return;
				}
				activity.Cancel(activity.Context);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("取消活动的执行发生异常，原因：{0}", ex.Message));
			}
			// The context is still closed when Cancel throws, because the exception has already
			// been logged and swallowed.
			activity.Context.CloseActivity();
		}

		/// <summary>
		/// 关闭持有的活动
		/// </summary>
		public void CloseActivity()
		{
			if (IsDisposed)
			{
				return;
			}
			if (this.Activity.State == ActivityState.Closed)
			{
				return;
			}
			// State is set before the event and Close run, so a handler that calls CloseActivity
			// again returns at the check above.
			this.Activity.State = ActivityState.Closed;
			if (this.ActivityClosed != null)
			{
				this.ActivityClosed(this, new ActivityEventArgs(this.Activity));
			}
			try
			{
				this.Activity.Close(this);
				this.Activity.Uninitialize();
			}
			catch (Exception ex)
			{
				// A failure in Close or Uninitialize is only logged, so Dispose below still runs.
				Trace.WriteLine(string.Format("关闭活动发生异常，原因：{0}", ex.Message));
			}
			Dispose();
		}

		/// <summary>
		/// 触发持有的活动
		/// </summary>
		public void TriggerActivity()
		{
			if (IsDisposed)
			{
				return;
			}
			if (this.Activity.State == ActivityState.Closed)
			{
				return;
			}
			// Triggering does not change State, so it can fire many times until the activity
			// closes.
			if (this.ActivityTriggered != null)
			{
				this.ActivityTriggered(this, new ActivityEventArgs(this.Activity));
			}
		}

		/// <summary>
		/// 判断是否已经释放的标识
		/// </summary>
		private bool IsDisposed = false;

		/// <summary>
		/// 释放
		/// </summary>
		public void Dispose()
		{
			// Dispose sets no guard of its own; a repeat call clears the already-empty state
			// again.
			this.Parameters.Clear();
			this.Activity = null;
			this.Workflow = null;
			this.IsDisposed = true;
		}
	}
}
