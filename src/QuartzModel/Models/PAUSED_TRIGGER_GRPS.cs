/*
 * Entity whose only columns are its two key parts, scheduler name and trigger group, so a row
 * records just that pair; both allow 100 characters, matching the trigger entities' group field.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'paused_trigger_grps'实体
	/// </summary>
	[Serializable]
	public class PAUSED_TRIGGER_GRPS : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _TRIGGER_GROUP=string.Empty;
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
		public string TRIGGER_GROUP
		{
			set{ _TRIGGER_GROUP=value;}
			get{return _TRIGGER_GROUP;}
		}
		#endregion Model

	}
}
