using System.Linq;
using Microsoft.Office.Interop.MSProject;

namespace Galnevik.MSProjectHelper
{
    /// <summary>
    /// Extends the description of the relevant field by information on the user name of the available custom fields. This class is not necessary, if it is only required description of the built-in MSP fields.
    /// </summary>
    public class ClientField
    {
        /// <summary>
        /// Constructor for client field definition (to use in specific cases when corresponding fields are not automatically included in the dictionaries or must be edited).
        /// </summary>
        /// <param name="fieldId">Field ID value.</param>
        /// <param name="constantName">English name of the field.</param>
        /// <param name="localName">Local user-name of the field.</param>
        /// <param name="dataType">The data type of the field's values in the string view (Text, Cost, Duration, Date and so on).</param>
        /// <param name="enterprise">Identifies whether the field is an enterprise custom field.</param>
        public ClientField(PjField fieldId, string constantName, string localName, string dataType = null, bool enterprise = false)
        {
            // The alias always starts out empty, so ToString shows only the local name until
            // PopulateAlias is called.
            FieldId = fieldId;
            ConstantName = constantName;
            LocalName = localName;
            DataType = dataType;
            Enterprise = enterprise;
            alias = null;
        }

        /// <summary>
        /// The Field ID - an instance of the PjField enumeration. Both built-in and custom enterprise and local fields are included.
        /// </summary>
        /// <remarks>Cannot be the id of the assignment field.</remarks>
        public PjField FieldId { get; set; }

        /// <summary>
        /// Constant name. Cannot be set to null to avoid confusion with the local name.
        /// </summary>
        public string ConstantName { get; set; }

        /// <summary>
        /// Local name. In internal logic mainly is used to highlight and search the field. Cannot be set to null to avoid confusion with the constant name.
        /// </summary>
        public string LocalName { get; set; }

        /// <summary>
        /// The data type of the field's values in the string view (Text, Cost, Duration, Date and so on).
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// Identifies whether the field is an enterprise custom field.
        /// </summary>
        public bool Enterprise { get; set; }

        private string alias;
        /// <summary>
        /// The name of the field from the control which may occur when it is included in the template of some view.
        /// </summary>
        public string Alias
        {
            get
            {
                return alias;
            }
        }

        /// <summary>
        /// Sets the value of the "Alias" property as the name of the field from the MSP-application.
        /// </summary>
        /// <param name="mspApp">Primary Application class</param>
        public void PopulateAlias(Application mspApp)
        {
            // The alias is cleared first, so a failed lookup does not leave an alias from an
            // earlier call.
            alias = null;
            try
            {
                // Any error from the application is swallowed and the alias stays null, so
                // ToString falls back to the plain local name.
                alias = mspApp.CustomFieldGetName(FieldId);
            }
            catch { }
        }

        /// <summary>
        /// Generates the name of the field, which will be seen by the user. Is used by default in all the dictionaries as is the primary alias of the field description. It cannot be set to null.
        /// </summary>
        public override string ToString()
        {
            // The enterprise marker takes precedence, so an enterprise field never shows its
            // alias.
            if (Enterprise)
                return LocalName + " (" + TxtGeneral.Enterprise + ")";
            else if (alias != null)
                return LocalName + " (" + alias + ")";
            else return LocalName;
        }
    }
}
