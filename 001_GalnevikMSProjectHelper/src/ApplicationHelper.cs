using System.Linq;
using Microsoft.Office.Interop.MSProject;
using Microsoft.SharePoint.Client;
using PSClientCtx = Microsoft.ProjectServer.Client.ClientContext;
using CSWeb = Microsoft.SharePoint.Client.Web;
using Galnevik.MSProjectHelper.PSI;

namespace Galnevik.MSProjectHelper
{
    /// <summary>
    /// Custom functions for working with the MSP-application.
    /// </summary>
    public static class ApplicationHelper
    {
        /// <summary>
        /// Converts the time value from minutes to units equal to the specified time.
        /// </summary>        
        /// <param name="minutes">The time in minutes.</param>
        /// <param name="unit">The unit of measure into which time is converted.</param>
        /// <param name="project">MSP-project with daily/weekly/monthly etc. working hours.</param>
        /// <returns>Equivalent time in the specified unit.</returns>
        /// <remarks>1 hour = 60 min. 1 working day = amount of hours by default. 1 working week = amount of hours per week by default. 1 working month = amount of days by default.</remarks>
        public static double MinutesToUnits(this double minutes, PjUnit unit, Project project)
        {
            // Months are converted through days (minutes / 60 / HoursPerDay / DaysPerMonth), so a
            // month is HoursPerDay * DaysPerMonth hours, e.g. 8 * 20 = 160 hours = 9600 minutes
            // gives 1.0.
            switch (unit)
            {
                case PjUnit.pjMonthUnit:
                    return minutes / 60 / project.HoursPerDay / project.DaysPerMonth;
                // Weeks use HoursPerWeek directly rather than HoursPerDay times a day count, so
                // the week and month results only agree when the project settings agree.
                case PjUnit.pjWeek:
                    return minutes / 60 / project.HoursPerWeek;
                case PjUnit.pjDay:
                    return minutes / 60 / project.HoursPerDay;
                case PjUnit.pjHour:
                    return minutes / 60;
                // Minutes and any other unit fall through unchanged, so the caller gets the raw
                // minute value back.
                default:
                    return minutes;
            }
        }

        /// <summary>
        /// Converts the time value from minutes to MSP-application's default work units (corresponding to value of Project Information default work units setting).
        /// </summary>
        /// <param name="minutes">The time in minutes.</param>
        /// <param name="project">An instance of the Project object in the MSP-application which contains time conversion settings.</param>
        /// <param name="assnType">(Optional) An assignment's resource type. Giving a value is necessary in cases when time values of the same assignment are used along with both material and non-material resource types.</param>
        /// <returns>An equivalent time, expressed in the MSP-application's default work units.</returns>
        public static double MinutesToDefaultWorkUnits(this double minutes, Project project, PjResourceTypes? assnType = null)
        {
            // Only work resources, or a call with no type given, are converted; material and cost
            // assignments return the value unchanged, because their values are not time.
            if (!assnType.HasValue || assnType.Value == PjResourceTypes.pjResourceTypeWork)
                return MinutesToUnits(minutes, project.DefaultWorkUnits, project);
            else
                return minutes;
        }

        /// <summary>
        /// Converts work time value from the specified unit to minutes.
        /// </summary>
        /// <param name="units">The time value expressed in the specified unit.</param>
        /// <param name="unit">The unit of measure which the original time value is expressed in.</param>
        /// <param name="project">Am instance of the Project object in the MSP-application which contains time conversion settings.</param>
        /// <returns>An equivalent time, expressed in minutes.</returns>
        public static double UnitsToMinutes(double units, PjUnit unit, Project project)
        {
            // This mirrors MinutesToUnits step by step, so a round trip returns the input as long
            // as the project settings do not change in between; e.g. 2 days at 8 hours per day
            // gives 2 * 60 * 8 = 960 minutes.
            switch (unit)
            {
                case PjUnit.pjMonthUnit:
                    return units * 60 * project.HoursPerDay * project.DaysPerMonth;
                case PjUnit.pjWeek:
                    return units * 60 * project.HoursPerWeek;
                case PjUnit.pjDay:
                    return units * 60 * project.HoursPerDay;
                case PjUnit.pjHour:
                    return units * 60;
                default:
                    return units;
            }
        }

        /// <summary>
        /// Converts work time value from the MSP-application's default work units (corresponding to value of Project Information default work units setting) to minutes
        /// </summary>
        /// <param name="work">The work time value expressed in the MSP-application's default work units.</param>
        /// <param name="project">An instance of the Project object in the MSP-application.</param>
        /// <returns>An equivalent work time, expressed in minutes.</returns>
        public static double DefaultWorkUnitsToMinutes(double work, Project project)
        {
            // There is no resource-type check here, unlike MinutesToDefaultWorkUnits, so callers
            // must not pass material or cost values.
            return UnitsToMinutes(work, project.DefaultWorkUnits, project);
        }

        /// <summary>
        /// Establishes the connection to the MSP Server and imports the supported for the client side enterprise custom fields (only task and resource fields).
        /// </summary>
        /// <param name="serverUrl">MSP Server URL.</param>
        /// <returns>true - if connection was successfully established.</returns>
        public static bool LoadServerFields(string serverUrl)
        {
            // The client is disposed on every path, including the early false return.
            using (var client = new PSIClient(serverUrl))
            {
                if (client.CheckConnection())
                {
                    // Task fields are added before resource fields; a field id that is already in
                    // a table makes Rows.Add throw, so calling this twice in one session fails
                    // partway through.
                    foreach (var f in client.GetTaskEnterpriseCustomFields())
                        TaskHelper.AddEnterpriseField(f);

                    foreach (var f in client.GetResourceEnterpriseCustomFields())
                        ResourceHelper.AddEnterpriseField(f);

                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Logs in to Project Online and imports the supported for the client side enterprise custom fields (only task and resource fields).
        /// </summary>
        /// <param name="app">MSP-application.</param>
        /// <param name="server">Project Online (PWA) URL.</param>
        /// <param name="username">Project Online user name.</param>
        /// <param name="password">Project Online password.</param>
        /// <returns>true - if the fields were loaded; false if the login or the query failed.</returns>
        public static bool LoadOnlineFields(Application app, string server, string username, string password)
        {
            try
            {
                using (var projContext = new PSClientCtx(server))
                {
                    var securePassword = new System.Security.SecureString();
                    foreach (char c in password)
                        securePassword.AppendChar(c);
                    projContext.Credentials = new SharePointOnlineCredentials(username, securePassword);
                    projContext.ExecutingWebRequest += projContext_ExecutingWebRequest;
                    projContext.Load(projContext.CustomFields);
                    projContext.ExecuteQuery();

                    foreach (var f in projContext.CustomFields)
                    {
                        var info = new CustomFieldInfo { Id = f.Id, Name = f.Name, Type = f.FieldType };
                        if (f.EntityType.Name == "Task")
                            TaskHelper.AddEnterpriseField(info);
                        else if (f.EntityType.Name == "Resource")
                            ResourceHelper.AddEnterpriseField(info);
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adding this header asks the server not to use forms-based authentication, so the request
        /// falls back to the other authentication methods.
        /// </summary>
        private static void projContext_ExecutingWebRequest(object sender, WebRequestEventArgs e)
        {
            e.WebRequestExecutor.WebRequest.Headers.Add("X-FORMS_BASED_AUTH_ACCEPTED", "f");
        }
    }
}
