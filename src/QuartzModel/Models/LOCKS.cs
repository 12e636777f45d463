/*
 * Entity holding only a composite key of scheduler name and a lock name of up to 200 characters,
 * so a row carries no data beyond which lock name exists for which scheduler.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'locks'实体
	/// </summary>
	[Serializable]
	public class LOCKS : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _LOCK_NAME=string.Empty;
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
		public string LOCK_NAME
		{
			set{ _LOCK_NAME=value;}
			get{return _LOCK_NAME;}
		}
		#endregion Model

	}
}
