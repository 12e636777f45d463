/*
 * Entity for a job definition keyed by scheduler name, job name and job group, holding a required
 * class name, an optional description, four flags and a byte array of job data. The flags are
 * non-nullable bools that default to false, and JOB_DATA starts as null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'job_details'实体
	/// </summary>
	[Serializable]
	public class JOB_DETAILS : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _JOB_NAME=string.Empty;
		private string _JOB_GROUP=string.Empty;
		private string _DESCRIPTION=string.Empty;
		private string _JOB_CLASS_NAME=string.Empty;
		/// <summary>
		/// Plain bool, unlike the nullable flags in FIRED_TRIGGERS, so these fields can never hold
		/// null and a new instance reads false for each.
		/// </summary>
		private bool _IS_DURABLE;
		private bool _IS_NONCONCURRENT;
		private bool _IS_UPDATE_DATA;
		private bool _REQUESTS_RECOVERY;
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
		public string JOB_NAME
		{
			set{ _JOB_NAME=value;}
			get{return _JOB_NAME;}
		}
		[StringLength(100)]
		[MyRequired(true)]
		[Key]
		[Column(Order=3)]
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
		/// <summary>
		/// Required and capped at 250 characters, the same cap DESCRIPTION has, though DESCRIPTION
		/// may be left empty.
		/// </summary>
		[StringLength(250)]
		[MyRequired(true)]
		public string JOB_CLASS_NAME
		{
			set{ _JOB_CLASS_NAME=value;}
			get{return _JOB_CLASS_NAME;}
		}
		public bool IS_DURABLE
		{
			set{ _IS_DURABLE=value;}
			get{return _IS_DURABLE;}
		}
		public bool IS_NONCONCURRENT
		{
			set{ _IS_NONCONCURRENT=value;}
			get{return _IS_NONCONCURRENT;}
		}
		public bool IS_UPDATE_DATA
		{
			set{ _IS_UPDATE_DATA=value;}
			get{return _IS_UPDATE_DATA;}
		}
		public bool REQUESTS_RECOVERY
		{
			set{ _REQUESTS_RECOVERY=value;}
			get{return _REQUESTS_RECOVERY;}
		}
		public byte[] JOB_DATA
		{
			set{ _JOB_DATA=value;}
			get{return _JOB_DATA;}
		}
		#endregion Model

	}
}
