/*
 * Gives Microsoft Project tasks the same field access as the resource helper, through a static
 * catalogue shared by all callers. It also lists catalogue fields by data type and flags the
 * fields that depend on assignments. Reads and writes prefer the Task property named after the
 * field constant. They fall back to the generic GetField and SetField whenever that property is
 * missing or throws, so reflection failures are absorbed rather than reported.
 */
using System;
using System.Collections.Generic;

using Microsoft.Office.Interop.MSProject;

namespace Galnevik.MSProjectHelper
{
	public static class TaskHelper
	{
		static TaskFieldsReference fields = new TaskFieldsReference();

		#region fields related

		public static void AddEnterpriseField(Galnevik.MSProjectHelper.PSI.CustomFieldInfo f)
		{
			fields.AddEnterpriseField(f);
		}

		public static List<ClientField> GetFieldList(FieldDataTypeEnum? valueType, bool showCalcFields = false)
		{
			return fields.GetListByType(valueType, showCalcFields);
		}

		public static string GetFieldName(PjField field)
		{
			return fields.GetName(field);
		}

		public static ClientField GetFieldInfo(PjField field)
		{
			return fields.GetFieldInfo(field);
		}

		public static FieldDataTypeEnum GetFieldType(PjField field)
		{
			return fields.GetDataType(field);
		}

		public static bool FieldIsWritable(this PjField field)
		{
			return fields.IsWritable(field);
		}

		/// <summary>
		/// True only for the thirteen work, duration and date fields listed; every other field
		/// returns false.
		/// </summary>
		public static bool FieldIsAssignmentDependent(PjField field)
		{
			switch (field)
			{
				case PjField.pjTaskWork:
				case PjField.pjTaskActualWork:
				case PjField.pjTaskRemainingWork:
				case PjField.pjTaskDuration:
				case PjField.pjTaskStart:
				case PjField.pjTaskFinish:
				case PjField.pjTaskActualStart:
				case PjField.pjTaskActualFinish:
				case PjField.pjTaskResume:
				case PjField.pjTaskOvertimeWork:
				case PjField.pjTaskActualOvertimeWork:
				case PjField.pjTaskRemainingOvertimeWork:
				case PjField.pjTaskRegularWork:
					return true;
			}
			return false;
		}

		public static object GetFieldValue(this Task task, PjField field)
		{
			object resValue = null;
			ClientField fieldInfo = fields.GetFieldInfo(field);
			if (fieldInfo == null)
			{
				throw new InvalidTaskFieldException("ID#" + field.ToString());
			}
			else
			{
				// Wraps GetField so that all three fallback paths turn an interop failure into the
				// same InvalidTaskFieldException, carrying the local name.
				Func<object> GetLocalValue = () =>
				{
					try
					{
						return task.GetField(field);
					}
					catch
					{
						throw new InvalidTaskFieldException(fieldInfo.LocalName);
					}
				};

				if (string.IsNullOrEmpty(fieldInfo.ConstantName))
				{
					resValue = GetLocalValue();
				}
				else
				{
					// The constant without its pjTask prefix names the property, so pjTaskDuration
					// gives Duration. A successful property read returns at once, as the
					// property's own type.
					string fName = fieldInfo.ConstantName.Replace("pjTask", string.Empty);
					var pi = typeof(Task).GetProperty(fName);
					if (pi != null)
					{
						try
						{
							return pi.GetValue(task, null);
						}
						catch
						{
							resValue = GetLocalValue();
						}
					}
					else
					{
						resValue = GetLocalValue();
					}
				}
			}
			return resValue;
		}

		public static void SetFieldValue(Task task, PjField field, object value)
		{
			ClientField fieldInfo = fields.GetFieldInfo(field);
			if (fieldInfo == null)
			{
				throw new InvalidTaskFieldException("ID#" + field.ToString());
			}
			else
			{
				if (string.IsNullOrEmpty(fieldInfo.ConstantName))
				{
					setFieldString(task, field, fieldInfo.LocalName, value);
				}
				else
				{
					string fName = fieldInfo.ConstantName.Replace("pjTask", string.Empty);
					var pi = typeof(Task).GetProperty(fName);
					if (pi != null)
					{
						try
						{
							// If the property setter throws, the value is retried as text through
							// SetField, and any error there is reported under the property name
							// rather than the local name.
							pi.SetValue(task, value, null);
						}
						catch
						{
							setFieldString(task, field, fName, value);
						}
					}
					else
					{
						setFieldString(task, field, fName, value);
					}
				}
			}
		}

		private static void setFieldString(Task task, PjField field, string fieldName, object value)
		{
			try
			{
				// Doubles are written with nine fixed decimals in the current culture, so 0.00001
				// becomes 0.000010000 instead of the default 1E-05. Any other value uses ToString,
				// and a null value throws inside the try and is reported as SetTaskFieldException.
				if (value is Double)
				{
					task.SetField(field, ((double)value).ToString("f9"));
				}
				else
				{
					task.SetField(field, value.ToString());
				}
			}
			catch (Exception ex)
			{
				throw new SetTaskFieldException(value, fieldName, task, ex);
			}
		}

		#endregion
	}

	public class InvalidTaskFieldException : Exception
	{
		public InvalidTaskFieldException(string fieldName)
			: base(String.Format(TxtGeneral.Exception_InvalidTaskField, fieldName))
		{
		}
	}
	public class SetTaskFieldException : Exception
	{
		public SetTaskFieldException(object value, string fieldName, Task task, Exception internalException = null)
			: base(String.Format(TxtGeneral.Exception_SetTaskField, value, fieldName, task.Name), internalException)
		{
		}
	}
}
