/*
 * Entity for one blob trigger row, keyed by a three-part composite key of scheduler name, trigger
 * name and trigger group, each up to 100 characters, with a byte array payload. The string fields
 * start as empty strings, while BLOB_DATA starts as null until set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'blob_triggers'实体
	/// </summary>
	[Serializable]
	public class BLOB_TRIGGERS : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _TRIGGER_NAME=string.Empty;
		private string _TRIGGER_GROUP=string.Empty;
		private byte[] _BLOB_DATA;
		/// <summary>
		/// Column Order fixes each key part's position in the composite key, which Entity Framework
		/// needs when several properties carry Key.
		/// </summary>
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
		public byte[] BLOB_DATA
		{
			set{ _BLOB_DATA=value;}
			get{return _BLOB_DATA;}
		}
		#endregion Model

	}
}
