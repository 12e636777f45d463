/*
 * Entity for cron trigger rows, keyed by scheduler name, trigger name and trigger group, carrying
 * a required cron expression of up to 250 characters and an optional time zone id of up to 80.
 * Every string field begins as an empty string rather than null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'cron_triggers'实体
	/// </summary>
	[Serializable]
	public class CRON_TRIGGERS : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _TRIGGER_NAME=string.Empty;
		private string _TRIGGER_GROUP=string.Empty;
		private string _CRON_EXPRESSION=string.Empty;
		private string _TIME_ZONE_ID=string.Empty;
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
		[StringLength(250)]
		[MyRequired(true)]
		public string CRON_EXPRESSION
		{
			set{ _CRON_EXPRESSION=value;}
			get{return _CRON_EXPRESSION;}
		}
		/// <summary>
		/// Not marked required, unlike CRON_EXPRESSION, so it may be left as the empty string it
		/// starts with.
		/// </summary>
		[StringLength(80)]
		public string TIME_ZONE_ID
		{
			set{ _TIME_ZONE_ID=value;}
			get{return _TIME_ZONE_ID;}
		}
		#endregion Model

	}
}
