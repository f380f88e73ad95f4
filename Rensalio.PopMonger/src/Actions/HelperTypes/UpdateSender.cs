/*
 * Holds eight settings for a sender update, each a private field behind a plain get/set property,
 * and can copy itself through ICloneable. A new instance starts with every string empty, SetField
 * true and FieldType set to Field.
 */
using System;
using System.Diagnostics;

namespace Rensalio.PopMonger.Actions.HelperTypes
{
	public sealed class UpdateSender :  ICloneable
	{
		#region Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _senderField = "";
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _senderValue = "";

		/// <summary>
		/// The only flag that defaults to true; every other setting starts empty or at
		/// FieldType.Field.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _setField = true;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _settingField = "";
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _settingValue = "";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _settingValueInner = "";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private FieldType _fieldType = Actions.HelperTypes.FieldType.Field;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _dateField = "";

		#endregion
		#region Propetries

		public string SenderField
		{
			get { return _senderField; }
			set { _senderField = value; }
		}

		public FieldType FieldType
		{
			get { return _fieldType; }
			set { _fieldType = value; }
		}

		public string SenderValue
		{
			get { return _senderValue; }
			set { _senderValue = value; }
		}

		public bool SetField
		{
			get { return _setField; }
			set { _setField = value; }
		}

		public string SettingField
		{
			get { return _settingField; }
			set { _settingField = value; }
		}

		public string SettingValue
		{
			get { return _settingValue; }
			set { _settingValue = value; }
		}

		public string SettingValueInner
		{
			get { return _settingValueInner; }
			set { _settingValueInner = value; }
		}

		public string DateField
		{
			get { return _dateField; }
			set { _dateField = value; }
		}
		#endregion
		#region Methods

		/// <summary>
		/// Builds the copy with an object initializer that writes the private fields directly, so
		/// all eight values are carried over without going through the setters. The result is typed
		/// object, as ICloneable requires, and callers must cast it back.
		/// </summary>
		public object Clone()
		{			
			return new UpdateSender()
			{
				_dateField = _dateField,
				_fieldType = _fieldType,
				_senderField = _senderField,
				_senderValue = _senderValue,
				_setField =_setField,
				_settingField = _settingField,
				_settingValue = _settingValue,
				_settingValueInner = _settingValueInner				
			};
		}

		#endregion		
	}
}
