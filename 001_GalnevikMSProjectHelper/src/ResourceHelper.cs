/*
 * Reads and writes Microsoft Project resource fields by PjField through one shared static field
 * catalogue; enterprise fields must be added to it before they can be used. Built-in fields with a
 * matching Resource property are accessed by reflection, and all other fields through the generic
 * GetField and SetField calls. Failures are reported as the two exception types declared here.
 */
using System;

using Microsoft.Office.Interop.MSProject;

namespace Galnevik.MSProjectHelper
{
	public static class ResourceHelper
	{
		/// <summary>
		/// A single catalogue is shared by every caller in the process, so AddEnterpriseField
		/// changes it for all later lookups.
		/// </summary>
		static ResourceFieldsReference fields = new ResourceFieldsReference();

		#region fields related

		public static void AddEnterpriseField(Galnevik.MSProjectHelper.PSI.CustomFieldInfo f)
		{
			fields.AddEnterpriseField(f);
		}

		public static string GetFieldName(this PjField field)
		{
			return fields.GetName(field);
		}

		public static FieldDataTypeEnum GetFieldType(PjField field)
		{
			return fields.GetDataType(field);
		}

		/// <summary>
		/// An unknown field fails with its enum name prefixed by ID#. Enterprise fields and fields
		/// without a DataType go straight to GetField. Others try a property named after
		/// ConstantName without the pjResource prefix (pjResourceName would give Name), and fall
		/// back to GetField when no such property exists.
		/// </summary>
		public static object GetFieldValue(this Resource res, PjField field)
		{
			object resValue;
			ClientField fieldInfo = fields.GetFieldInfo(field);
			if (fieldInfo == null)
			{
				throw new InvalidResourceFieldException("ID#" + field.ToString());
			}
			else
			{
				if (fieldInfo.Enterprise || string.IsNullOrEmpty(fieldInfo.DataType))
				{
					try
					{
						resValue = res.GetField(field);
					}
					catch
					{
						throw new InvalidResourceFieldException(fieldInfo.LocalName);
					}
				}
				else
				{
					string fName = fieldInfo.ConstantName.Replace("pjResource", string.Empty);
					var pi = typeof(Resource).GetProperty(fName);
					if (pi != null)
					{
						return pi.GetValue(res, null);
					}
					else
					{
						try
						{
							resValue = res.GetField(field);
						}
						catch
						{
							throw new InvalidResourceFieldException(fieldInfo.LocalName);
						}
					}
				}
			}
			return resValue;
		}

		public static void SetFieldValue(Resource res, PjField field, object value)
		{
			ClientField fieldInfo = fields.GetFieldInfo(field);
			if (fieldInfo == null)
			{
				throw new InvalidResourceFieldException("ID#" + field.ToString());
			}
			else
			{
				// Unlike the getter, this method picks its branch by ConstantName. A null value
				// fails at ToString inside the try and is reported as SetResourceFieldException.
				if (string.IsNullOrEmpty(fieldInfo.ConstantName))
				{
					try
					{
						res.SetField(field, value.ToString());
					}
					catch (Exception ex)
					{
						throw new SetResourceFieldException(value, fieldInfo.LocalName, res, ex);
					}
				}
				else
				{
					string fName = fieldInfo.ConstantName.Replace("pjResource", string.Empty);
					var pi = typeof(Resource).GetProperty(fName);
					if (pi != null)
					{
						try
						{
							// A failing property setter is reported here and is not retried
							// through SetField.
							pi.SetValue(res, value, null);
						}
						catch (Exception ex)
						{
							throw new SetResourceFieldException(value, fName, res, ex);
						}
					}
					else
					{
						try
						{
							res.SetField(field, value.ToString());
						}
						catch (Exception ex)
						{
							throw new SetResourceFieldException(value, fieldInfo.LocalName, res, ex);
						}
					}
				}
			}
		}

		public static bool FieldIsWritable(PjField field, PjResourceTypes resType)
		{
			return fields.IsWritable(field, resType);
		}

		#endregion
	}

	public class InvalidResourceFieldException : Exception
	{
		public InvalidResourceFieldException(string fieldName)
			: base(String.Format(TxtGeneral.Exception_InvalidResourceField, fieldName))
		{
		}
	}
	public class SetResourceFieldException : Exception
	{
		public SetResourceFieldException(object value, string fieldName, Resource res, Exception internalException = null)
			: base(String.Format(TxtGeneral.Exception_SetResourceField, value, fieldName, res.Name), internalException)
		{
		}
	}
}
