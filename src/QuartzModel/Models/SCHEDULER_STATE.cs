/*
 * Entity for one scheduler instance's state row, keyed by scheduler name and a 200-character
 * instance name, with two required long values for the last check-in time and the check-in
 * interval.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'scheduler_state'实体
	/// </summary>
	[Serializable]
	public class SCHEDULER_STATE : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _INSTANCE_NAME=string.Empty;
		/// <summary>
		/// Both are non-nullable longs, so they always hold a value, 0 on a new instance until set.
		/// </summary>
		private long _LAST_CHECKIN_TIME;
		private long _CHECKIN_INTERVAL;
		[StringLength(100)]
		[MyRequired(true)]
		[Key]
		[Column(Order=1)]
		public string SCHED_NAME
		{
			set{ _SCHED_NAME=value;}
			get{return _SCHED_NAME;}
		}
		[StringLength(200)]
		[MyRequired(true)]
		[Key]
		[Column(Order=2)]
		public string INSTANCE_NAME
		{
			set{ _INSTANCE_NAME=value;}
			get{return _INSTANCE_NAME;}
		}
		[MyRequired(true)]
		public long LAST_CHECKIN_TIME
		{
			set{ _LAST_CHECKIN_TIME=value;}
			get{return _LAST_CHECKIN_TIME;}
		}
		[MyRequired(true)]
		public long CHECKIN_INTERVAL
		{
			set{ _CHECKIN_INTERVAL=value;}
			get{return _CHECKIN_INTERVAL;}
		}
		#endregion Model

	}
}
