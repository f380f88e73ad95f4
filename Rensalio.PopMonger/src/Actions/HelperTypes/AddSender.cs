/*
 * Holds the five settings of an add-sender step: a sender field and value, a duplicate flag, a
 * date flag and a date field. Each setting has a plain get/set property with no checks, and Clone
 * gives an independent copy field by field.
 */
using System;
using System.Diagnostics;

namespace Rensalio.PopMonger.Actions.HelperTypes
{
	public sealed class AddSender : ICloneable
	{
		/// <summary>
		/// String settings start empty rather than null, so a new instance can be read without null
		/// checks.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _senderField = "";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _senderValue = "";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _allowDublicate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _addDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _dateField = "";
		

		#region Public Properties
		


		public string SenderField
		{
			get
			{
				return this._senderField;
			}
			set
			{
				this._senderField = value;
			}
		}//SenderField

		public string SenderValue
		{
			get
			{
				return this._senderValue;
			}
			set
			{
				this._senderValue = value;
			}
		}//SenderValue


		public bool AllowDublicate
		{
			get
			{
				return _allowDublicate;
			}
			set
			{
				_allowDublicate = value;
			}
		}

		public bool AddDate
		{
			get
			{
				return _addDate;
			}
			set
			{
				_addDate = value;
			}
		}

		public string DateField
		{
			get
			{
				return _dateField;
			}
			set
			{
				_dateField = value;
			}
		}

		#endregion Public Properties
			
		#region ICloneable Members

		/// <summary>
		/// Copies the fields directly rather than through the properties; strings are immutable, so
		/// changing the copy never affects the original.
		/// </summary>
		public object Clone()
		{
			AddSender addSender  = new AddSender();
			addSender._addDate = _addDate ;
			addSender._allowDublicate = _allowDublicate ;
			addSender._dateField = _dateField ;
			addSender._senderField = _senderField ;
			addSender._senderValue = _senderValue ;
			return addSender;
		}

		#endregion

	}//class AddSender
}
