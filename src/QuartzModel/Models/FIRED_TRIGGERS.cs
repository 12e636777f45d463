/*
 * Entity for a fired-trigger entry keyed by scheduler name and ENTRY_ID, unlike the other trigger
 * entities, which key on trigger name and group. Trigger name, group, instance name, the two long
 * times, priority and state are marked required, while job name, job group and the two nullable
 * flags are not.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'fired_triggers'实体
	/// </summary>
	[Serializable]
	public class FIRED_TRIGGERS : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _ENTRY_ID=string.Empty;
		private string _TRIGGER_NAME=string.Empty;
		private string _TRIGGER_GROUP=string.Empty;
		private string _INSTANCE_NAME=string.Empty;
		private long _FIRED_TIME;
		private long _SCHED_TIME;
		private int _PRIORITY;
		private string _STATE=string.Empty;
		private string _JOB_NAME=string.Empty;
		private string _JOB_GROUP=string.Empty;
		/// <summary>
		/// Nullable, but a new instance starts at false, not null; it only becomes null when a
		/// caller assigns null.
		/// </summary>
		private bool? _IS_NONCONCURRENT=false;
		private bool? _REQUESTS_RECOVERY=false;
		[StringLength(100)]
		[MyRequired(true)]
		[Key]
		[Column(Order=1)]
		public string SCHED_NAME
		{
			set{ _SCHED_NAME=value;}
			get{return _SCHED_NAME;}
		}
		/// <summary>
		/// Being key part two, ENTRY_ID alone tells rows apart within a scheduler, so trigger name
		/// and group may repeat across rows.
		/// </summary>
		[StringLength(140)]
		[MyRequired(true)]
		[Key]
		[Column(Order=2)]
		public string ENTRY_ID
		{
			set{ _ENTRY_ID=value;}
			get{return _ENTRY_ID;}
		}
		[StringLength(100)]
		[MyRequired(true)]
		public string TRIGGER_NAME
		{
			set{ _TRIGGER_NAME=value;}
			get{return _TRIGGER_NAME;}
		}
		[StringLength(100)]
		[MyRequired(true)]
		public string TRIGGER_GROUP
		{
			set{ _TRIGGER_GROUP=value;}
			get{return _TRIGGER_GROUP;}
		}
		[StringLength(200)]
		[MyRequired(true)]
		public string INSTANCE_NAME
		{
			set{ _INSTANCE_NAME=value;}
			get{return _INSTANCE_NAME;}
		}
		[MyRequired(true)]
		public long FIRED_TIME
		{
			set{ _FIRED_TIME=value;}
			get{return _FIRED_TIME;}
		}
		[MyRequired(true)]
		public long SCHED_TIME
		{
			set{ _SCHED_TIME=value;}
			get{return _SCHED_TIME;}
		}
		[MyRequired(true)]
		public int PRIORITY
		{
			set{ _PRIORITY=value;}
			get{return _PRIORITY;}
		}
		[StringLength(16)]
		[MyRequired(true)]
		public string STATE
		{
			set{ _STATE=value;}
			get{return _STATE;}
		}
		/// <summary>
		/// Not marked required, so a fired entry may carry an empty job name and group.
		/// </summary>
		[StringLength(150)]
		public string JOB_NAME
		{
			set{ _JOB_NAME=value;}
			get{return _JOB_NAME;}
		}
		[StringLength(150)]
		public string JOB_GROUP
		{
			set{ _JOB_GROUP=value;}
			get{return _JOB_GROUP;}
		}
		public bool? IS_NONCONCURRENT
		{
			set{ _IS_NONCONCURRENT=value;}
			get{return _IS_NONCONCURRENT;}
		}
		public bool? REQUESTS_RECOVERY
		{
			set{ _REQUESTS_RECOVERY=value;}
			get{return _REQUESTS_RECOVERY;}
		}
		#endregion Model

	}
}
