/*
 * Entity for a stored calendar, keyed by scheduler name plus a calendar name of up to 200
 * characters, with the calendar itself held as a byte array that is marked required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Lanravia.QuartzModel.Models 
{
	/// <summary>
	/// 'calendars'实体
	/// </summary>
	[Serializable]
	public class CALENDARS : IModels 
	{
		#region Model
		private string _SCHED_NAME=string.Empty;
		private string _CALENDAR_NAME=string.Empty;
		/// <summary>
		/// Starts as null, unlike the string fields, so a new instance has no CALENDAR bytes until
		/// one is assigned.
		/// </summary>
		private byte[] _CALENDAR;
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
		public string CALENDAR_NAME
		{
			set{ _CALENDAR_NAME=value;}
			get{return _CALENDAR_NAME;}
		}
		[MyRequired(true)]
		public byte[] CALENDAR
		{
			set{ _CALENDAR=value;}
			get{return _CALENDAR;}
		}
		#endregion Model

	}
}
