/*
 * Entity for a trigger row with generic typed property slots, keyed by scheduler name, trigger
 * name and trigger group: three strings of up to 512 characters, then two each of int, long,
 * decimal and bool, plus a 50-character time zone id. None of the slots is marked required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'simprop_triggers'实体
	/// </summary>
	[Serializable]
	public class SIMPROP_TRIGGERS : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _TRIGGER_NAME=string.Empty;
		private string _TRIGGER_GROUP=string.Empty;
		private string _STR_PROP_1=string.Empty;
		private string _STR_PROP_2=string.Empty;
		private string _STR_PROP_3=string.Empty;
		/// <summary>
		/// These nullable slots start at 0 or false on a new instance, not null, so a row built
		/// without setting them carries 0 or false unless a caller assigns null explicitly.
		/// </summary>
		private int? _INT_PROP_1=0;
		private int? _INT_PROP_2=0;
		private long? _LONG_PROP_1=0;
		private long? _LONG_PROP_2=0;
		private decimal? _DEC_PROP_1=0;
		private decimal? _DEC_PROP_2=0;
		private bool? _BOOL_PROP_1=false;
		private bool? _BOOL_PROP_2=false;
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
		/// <summary>
		/// Each STR_PROP slot begins as an empty string and its setter takes any value, including
		/// null, without checking length.
		/// </summary>
		[StringLength(512)]
		public string STR_PROP_1
		{
			set{ _STR_PROP_1=value;}
			get{return _STR_PROP_1;}
		}
		[StringLength(512)]
		public string STR_PROP_2
		{
			set{ _STR_PROP_2=value;}
			get{return _STR_PROP_2;}
		}
		[StringLength(512)]
		public string STR_PROP_3
		{
			set{ _STR_PROP_3=value;}
			get{return _STR_PROP_3;}
		}
		public int? INT_PROP_1
		{
			set{ _INT_PROP_1=value;}
			get{return _INT_PROP_1;}
		}
		public int? INT_PROP_2
		{
			set{ _INT_PROP_2=value;}
			get{return _INT_PROP_2;}
		}
		public long? LONG_PROP_1
		{
			set{ _LONG_PROP_1=value;}
			get{return _LONG_PROP_1;}
		}
		public long? LONG_PROP_2
		{
			set{ _LONG_PROP_2=value;}
			get{return _LONG_PROP_2;}
		}
		public decimal? DEC_PROP_1
		{
			set{ _DEC_PROP_1=value;}
			get{return _DEC_PROP_1;}
		}
		public decimal? DEC_PROP_2
		{
			set{ _DEC_PROP_2=value;}
			get{return _DEC_PROP_2;}
		}
		public bool? BOOL_PROP_1
		{
			set{ _BOOL_PROP_1=value;}
			get{return _BOOL_PROP_1;}
		}
		public bool? BOOL_PROP_2
		{
			set{ _BOOL_PROP_2=value;}
			get{return _BOOL_PROP_2;}
		}
		/// <summary>
		/// Capped at 50 characters, narrower than the 80 that CRON_TRIGGERS allows for its own
		/// TIME_ZONE_ID.
		/// </summary>
		[StringLength(50)]
		public string TIME_ZONE_ID
		{
			set{ _TIME_ZONE_ID=value;}
			get{return _TIME_ZONE_ID;}
		}
		#endregion Model

	}
}
