namespace ProjectCommunicator
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Microsoft.Office.Interop.MSProject;

    #endregion


    /// <summary>
    /// Represents resource manager.
    /// </summary>
    public class ResourceManager
    {
        #region Fields

        /// <summary>
        /// Dictionary of project resources organized by resource codes.
        /// </summary>
        private readonly Dictionary<string, Resource> resourcesByCode;

        /// <summary>
        /// The MS Project object.
        /// </summary>
        private readonly Project proj;

        #endregion


        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the ResourceManager class.
        /// </summary>
        /// <param name="proj">
        /// The MS Project object.
        /// </param>
        public ResourceManager(Project proj)
        {
            this.proj = proj;
            resourcesByCode = new Dictionary<string, Resource>();
            var addedNames = new HashSet<string>();
            if (proj != null)
            {
                foreach (Resource r in proj.Resources)
                {
                    if (r != null)
                    {
                        // Code is trimmed only for this test, so a code made of spaces counts as
                        // empty, but codes with spaces around them are stored untrimmed below.
                        if (r.Code.Trim() == string.Empty)
                        {
                            throw new EmptyCodeException();
                        }

                        // A duplicate code stops construction at once, and Create reports it; the
                        // check is exact and case sensitive.
                        if (resourcesByCode.ContainsKey(r.Code))
                        {
                            throw new DuplicateCodeException(r.Code);
                        }

                        // The code is added before the name check, but any failure throws the
                        // whole manager away, so that order leaves nothing half built behind.
                        resourcesByCode.Add(r.Code, r);
                        if (addedNames.Contains(r.Name))
                        {
                            throw new DuplicateNameException(r.Name);
                        }

                        addedNames.Add(r.Name);
                    }
                }
            }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Creates the resource manager.
        /// </summary>
        /// <param name="proj">
        /// The MS Project object.
        /// </param>
        /// <param name="messagePrefix">
        /// The message prefix for possible messages.
        /// </param>
        /// <returns>
        /// Created resource manager or null in case of error.
        /// </returns>
        public static ResourceManager Create(Project proj, string messagePrefix = "")
        {
            ResourceManager m = null;
            try
            {
                m = new ResourceManager(proj);
            }
            catch (EmptyCodeException)
            {
                // Only an empty code offers repair; duplicate codes or names are just reported,
                // because no code can be derived for them without guessing.
                if (MessageBox.Show(
                    TxtGeneral.RM_UniqueCodesRequired, 
                    "PlanBridge", 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Existing codes are collected first, so a generated code never takes one that a
                    // later resource holds.
                    var codes = new HashSet<string>(proj.Resources.Cast<Resource>().Where(r => r != null && r.Code.Trim() != string.Empty).Select(r => r.Code));
                    foreach (Resource r in proj.Resources)
                    {
                        if (r != null)
                        {
                            if (r.Code.Trim() == string.Empty)
                            {
                                // A code is built from the upper cased name with spaces as dashes,
                                // cut to four characters, e.g. "Brick wall" gives "BRIC".
                                string code = r.Name.Trim().Replace(' ', '-').ToUpper();
                                if (code.Length > 4)
                                {
                                    code = code.Substring(0, 4);
                                }

                                string actualCode = code;
                                int i = 0;
                                // Clashes get a two digit suffix counting from 01, e.g. a second
                                // "BRIC" becomes "BRIC01"; past 99 the suffix grows to three
                                // digits.
                                while (codes.Contains(actualCode))
                                {
                                    i++;
                                    actualCode = code + i.ToString("00");
                                }

                                r.Code = actualCode;
                                codes.Add(actualCode);
                            }
                        }
                    }

                    // The manager is built again after the repair, so any duplicates found now are
                    // reported through the other handlers; if the user answers No the result stays
                    // null.
                    m = Create(proj, messagePrefix);
                }
            }
            catch (DuplicateCodeException ex)
            {
                MessageBox.Show(
                    messagePrefix + TxtGeneral.RM_DuplicateCodes + "'" + ex.Code + "'",
                    "PlanBridge", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);
            }
            catch (DuplicateNameException ex)
            {
                MessageBox.Show(
                    messagePrefix + TxtGeneral.RM_DuplicateNames + "'" + ex.Name + "'",
                    "PlanBridge", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);
            }

            // The result is null after any reported problem, so callers must check for null before
            // use.
            return m;
        }


        /// <summary>
        /// Finds the resource with the given code.
        /// </summary>
        /// <param name="code">
        /// The given code.
        /// </param>
        /// <returns>
        /// The found resource, or null if nothing was found.
        /// </returns>
        public Resource FindResource(string code)
        {
            if (!resourcesByCode.ContainsKey(code))
            {
                return null;
            }

            return resourcesByCode[code];
        }


        /// <summary>
        /// Adds a new resource in the project.
        /// </summary>
        /// <param name="code">
        /// The code of the resource.
        /// </param>
        /// <param name="name">
        /// The name of the resource.
        /// </param>
        /// <param name="type">
        /// The type of the resource.
        /// </param>
        /// <returns>
        /// The added resource
        /// </returns>
        /// <exception cref="DuplicateCodeException">
        /// A resource with the given code already exists in the project.
        /// </exception>
        /// <exception cref="DuplicateNameException">
        /// A resource with the given name already exists in the project.
        /// </exception>
        public Resource AddResource(string code, string name, PjResourceTypes type)
        {
            Resource r = FindResource(code);
            if (r != null)
            {
                // An existing code is reused only if both name and type match; otherwise the call
                // fails rather than renaming or retyping the resource.
                if (r.Name == name && r.Type == type)
                {
                    return r;
                }

                throw new DuplicateCodeException(code);
            }

            r = resourcesByCode.Values.FirstOrDefault(res => res.Name == name);
            if (r != null)
            {
                if (r.Type == type)
                {
                    // A name match with the same type is reused when one code is a prefix of the
                    // other, e.g. "BET" and "BET01", so codes extended with a suffix are still
                    // found.
                    if (code.StartsWith(r.Code) || r.Code.StartsWith(code))
                    {
                        return r;
                    }
                }

                throw new DuplicateNameException(name);
            }

            r = proj.Resources.Add(name);
            // The index is updated before the code is set on the new resource, so the lookup finds
            // the new resource right after this call.
            resourcesByCode.Add(code, r);
            r.Code = code;
            r.Type = type;
            return r;
        }


        /// <summary>
        /// Gets list of all possible group names.
        /// </summary>
        /// <returns>
        /// List of all possible group names.
        /// </returns>
        public List<string> GetGroups()
        {
            var groups = new List<string>();

            // take default groups first
            groups.Add(ProjectCommunicator.Settings.MainSettingsManager.Settings.WorkVolumeResGroup);
            groups.Add(TxtGeneral.ResGroup_Salary);
            groups.Add(TxtGeneral.ResGroup_Machinery);
            groups.Add(TxtGeneral.ResGroup_Material);

            // append resource groups from the project
            groups.AddRange(resourcesByCode.Select(k => k.Value.Group).Where(group => group != string.Empty));

            // sort strings in default alphabetic order
            groups.Sort();

            // return with no duplications
            return groups.Distinct().ToList();
        }


        /// <summary>
        /// Gets all resource codes in the project.
        /// </summary>
        /// <returns>
        /// The list of resource codes.
        /// </returns>
        public List<string> GetCodes()
        {
            // This is a copy of the keys, so later AddResource calls do not change a list already
            // returned.
            return resourcesByCode.Keys.ToList();
        }

        #endregion

        public class EmptyCodeException : Exception
        {
            #region Constructors and Destructors

            /// <summary>
            /// Initializes a new instance of the EmptyCodeException class.
            /// </summary>
            public EmptyCodeException()
                : base(TxtGeneral.RM_Exception_EmptyCode)
            {
            }

            #endregion
        }

        public class DuplicateCodeException : Exception
        {
            #region Constructors and Destructors

            /// <summary>
            /// Initializes a new instance of the DuplicateCodeException class.
            /// </summary>
            /// <param name="code">
            /// The code of resource.
            /// </param>
            public DuplicateCodeException(string code)
                : base(TxtGeneral.RM_Exception_DuplicateCode + code)
            {
                Code = code;
            }

            #endregion


            #region Public Properties

            /// <summary>
            /// Gets or sets Code.
            /// </summary>
            public string Code { get; set; }

            #endregion
        }

        public class DuplicateNameException : Exception
        {
            #region Constructors and Destructors

            /// <summary>
            /// Initializes a new instance of the DuplicateNameException class.
            /// </summary>
            /// <param name="name">
            /// The name of resource.
            /// </param>
            public DuplicateNameException(string name)
                : base(TxtGeneral.RM_Exception_DuplicateName + name)
            {
                Name = name;
            }

            #endregion


            #region Public Properties

            /// <summary>
            /// Gets or sets Name.
            /// </summary>
            public string Name { get; set; }

            #endregion
        }
    }
}
