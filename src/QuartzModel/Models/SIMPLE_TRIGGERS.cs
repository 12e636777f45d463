/*
 * Entity for simple trigger rows keyed by scheduler name, trigger name and trigger group, each up
 * to 100 characters, with three required long counters: repeat count, repeat interval and times
 * triggered. The string keys start empty and the longs start at 0.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'simple_triggers'实体
	/// </summary>
	[Serializable]
	public class SIMPLE_TRIGGERS : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _TRIGGER_NAME=string.Empty;
		private string _TRIGGER_GROUP=string.Empty;
		/// <summary>
		/// Non-nullable longs, so a freshly built row carries 0 for each count and interval unless
		/// the caller sets them; the setters make no range check on assignment.
		/// </summary>
		private long _REPEAT_COUNT;
		private long _REPEAT_INTERVAL;
		private long _TIMES_TRIGGERED;
		[StringLength(100)]
		[MyRequired(true)]
		[Key]
		[Column(Order=1)]
		public string SCHED_NAME
		{
			set{ _SCHED_NAME=value;}
			get{return _SCHED_NAME;}
		}
		[StringLength(100)]
		[MyRequired(true)]
		[Key]
		[Column(Order=2)]
		public string TRIGGER_NAME
		{
			set{ _TRIGGER_NAME=value;}
			get{return _TRIGGER_NAME;}
		}
		[StringLength(100)]
		[MyRequired(true)]
		[Key]
		[Column(Order=3)]
		public string TRIGGER_GROUP
		{
			set{ _TRIGGER_GROUP=value;}
			get{return _TRIGGER_GROUP;}
		}
		[MyRequired(true)]
		public long REPEAT_COUNT
		{
			set{ _REPEAT_COUNT=value;}
			get{return _REPEAT_COUNT;}
		}
		[MyRequired(true)]
		public long REPEAT_INTERVAL
		{
			set{ _REPEAT_INTERVAL=value;}
			get{return _REPEAT_INTERVAL;}
		}
		[MyRequired(true)]
		public long TIMES_TRIGGERED
		{
			set{ _TIMES_TRIGGERED=value;}
			get{return _TIMES_TRIGGERED;}
		}
		#endregion Model

	}
}
