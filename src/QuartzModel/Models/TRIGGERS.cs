/*
 * Entity for the main trigger row, keyed by scheduler name, trigger name and trigger group, and
 * pointing at a job by JOB_NAME and JOB_GROUP, which are required but not keys. It also holds fire
 * times, priority, a 16-character state, an 8-character type, start and end times, an optional
 * calendar name, a misfire value and job data bytes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'triggers'实体
	/// </summary>
	[Serializable]
	public class TRIGGERS : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _TRIGGER_NAME=string.Empty;
		private string _TRIGGER_GROUP=string.Empty;
		private string _JOB_NAME=string.Empty;
		private string _JOB_GROUP=string.Empty;
		private string _DESCRIPTION=string.Empty;
		/// <summary>
		/// NEXT_FIRE_TIME, PREV_FIRE_TIME, PRIORITY, END_TIME and MISFIRE_INSTR are nullable but
		/// start at 0, so a new instance never reports null for them until null is assigned.
		/// </summary>
		private long? _NEXT_FIRE_TIME=0;
		private long? _PREV_FIRE_TIME=0;
		private int? _PRIORITY=0;
		private string _TRIGGER_STATE=string.Empty;
		private string _TRIGGER_TYPE=string.Empty;
		/// <summary>
		/// START_TIME is a plain long and the only time marked required, so it always holds a
		/// value, 0 on a new instance.
		/// </summary>
		private long _START_TIME;
		private long? _END_TIME=0;
		private string _CALENDAR_NAME=string.Empty;
		private int? _MISFIRE_INSTR=0;
		/// <summary>
		/// JOB_DATA starts as null, and no attribute marks it required.
		/// </summary>
		private byte[] _JOB_DATA;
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
		[StringLength(100)]
		[MyRequired(true)]
		public string JOB_NAME
		{
			set{ _JOB_NAME=value;}
			get{return _JOB_NAME;}
		}
		[StringLength(100)]
		[MyRequired(true)]
		public string JOB_GROUP
		{
			set{ _JOB_GROUP=value;}
			get{return _JOB_GROUP;}
		}
		[StringLength(250)]
		public string DESCRIPTION
		{
			set{ _DESCRIPTION=value;}
			get{return _DESCRIPTION;}
		}
		public long? NEXT_FIRE_TIME
		{
			set{ _NEXT_FIRE_TIME=value;}
			get{return _NEXT_FIRE_TIME;}
		}
		public long? PREV_FIRE_TIME
		{
			set{ _PREV_FIRE_TIME=value;}
			get{return _PREV_FIRE_TIME;}
		}
		public int? PRIORITY
		{
			set{ _PRIORITY=value;}
			get{return _PRIORITY;}
		}
		[StringLength(16)]
		[MyRequired(true)]
		public string TRIGGER_STATE
		{
			set{ _TRIGGER_STATE=value;}
			get{return _TRIGGER_STATE;}
		}
		/// <summary>
		/// Limited to 8 characters, so any type string longer than that exceeds the declared
		/// length.
		/// </summary>
		[StringLength(8)]
		[MyRequired(true)]
		public string TRIGGER_TYPE
		{
			set{ _TRIGGER_TYPE=value;}
			get{return _TRIGGER_TYPE;}
		}
		[MyRequired(true)]
		public long START_TIME
		{
			set{ _START_TIME=value;}
			get{return _START_TIME;}
		}
		public long? END_TIME
		{
			set{ _END_TIME=value;}
			get{return _END_TIME;}
		}
		[StringLength(200)]
		public string CALENDAR_NAME
		{
			set{ _CALENDAR_NAME=value;}
			get{return _CALENDAR_NAME;}
		}
		public int? MISFIRE_INSTR
		{
			set{ _MISFIRE_INSTR=value;}
			get{return _MISFIRE_INSTR;}
		}
		public byte[] JOB_DATA
		{
			set{ _JOB_DATA=value;}
			get{return _JOB_DATA;}
		}
		#endregion Model

	}
}
