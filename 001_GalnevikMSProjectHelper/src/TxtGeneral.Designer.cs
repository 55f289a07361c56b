namespace Galnevik.MSProjectHelper {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TxtGeneral {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal TxtGeneral() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Galnevik.MSProjectHelper.TxtGeneral", typeof(TxtGeneral).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enterprise.
        /// </summary>
        internal static string Enterprise {
            get {
                return ResourceManager.GetString("Enterprise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The assignment field "{0}" is not available..
        /// </summary>
        internal static string Exception_InvalidAssignmentField {
            get {
                return ResourceManager.GetString("Exception_InvalidAssignmentField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The resource field "{0}" is not available..
        /// </summary>
        internal static string Exception_InvalidResourceField {
            get {
                return ResourceManager.GetString("Exception_InvalidResourceField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task field "{0}" is not available..
        /// </summary>
        internal static string Exception_InvalidTaskField {
            get {
                return ResourceManager.GetString("Exception_InvalidTaskField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no assignment field for the task field {0}..
        /// </summary>
        internal static string Exception_NoFieldForConstant {
            get {
                return ResourceManager.GetString("Exception_NoFieldForConstant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to write "{0}" to the field "{1}" of the assignment of {2} to {3}..
        /// </summary>
        internal static string Exception_SetAssignmentField {
            get {
                return ResourceManager.GetString("Exception_SetAssignmentField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to write "{0}" to the field "{1}" of the resource {2}..
        /// </summary>
        internal static string Exception_SetResourceField {
            get {
                return ResourceManager.GetString("Exception_SetResourceField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to write "{0}" to the field "{1}" of the task {2}..
        /// </summary>
        internal static string Exception_SetTaskField {
            get {
                return ResourceManager.GetString("Exception_SetTaskField", resourceCulture);
            }
        }
    }
}
