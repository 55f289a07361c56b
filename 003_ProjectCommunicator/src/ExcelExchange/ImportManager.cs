/*
 * Runs an Excel import into the active Project. The user picks an .xlsx file, which is read into
 * an ExchangeDocument. The schema is found by the name stored in the document, or the user is
 * asked to choose one. A document with no modification time must be confirmed before
 * ExchangeDocumentImporter writes the data, and ExportedDocumentTracker then records the return.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Office.Interop.MSProject;

using Galnevik.MSProjectHelper;
using Galnevik.SpreadsheetInterop;

using ProjectCommunicator.Properties;

using ProjectCommunicator.ExcelExchange.Schema;
using ProjectCommunicator.ExcelExchange.Document;
using ProjectCommunicator.Licensing;

namespace ProjectCommunicator.ExcelExchange
{
    /// <summary>
    /// Imports an Excel file into an open Project
    /// </summary>
    public class ImportManager
    {
        /// <summary>
        /// Shows all the necessary interfaces and imports an Excel file into an open Project
        /// </summary>
        public static void ImportFile()
        {
            // Imported data is written into the active project, so without one the method shows an
            // error and stops.
            Project project = PBApp.MSPApp.ActiveProject;
            if (project == null)
            {
                MessageBox.Show(TxtExcel.ImportProjectNotActive, TxtExcel.ImportProjectNotActive_Hdr, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            // The whole flow is gated by Policy.TrialDelayAndContinue; when it returns false
            // nothing further happens.
            if (Policy.TrialDelayAndContinue())
            {
                string filePath;
                // open file
                OpenFileDialog dlgOpenFile = new OpenFileDialog();
                dlgOpenFile.Title = TxtExcel.IM_OpenFile;
                // Suggests a file named after the project, for example "Plan.mpp" becomes
                // "Plan.xlsx". Replace removes every ".mpp" in the name, not only a trailing one.
                dlgOpenFile.FileName = project.Name.Replace(".mpp", string.Empty) + ".xlsx";
                dlgOpenFile.Filter = "OpenXML files|*.xlsx";
                dlgOpenFile.AddExtension = true;
                dlgOpenFile.DefaultExt = "xlsx";
                dlgOpenFile.Multiselect = false;
                dlgOpenFile.ValidateNames = true;
                if (dlgOpenFile.ShowDialog() == DialogResult.OK)
                {
                    filePath = dlgOpenFile.FileName;
                    Workbook wb = null;
                    // Only IOException is caught. It shows a warning and leaves wb null so the
                    // import is skipped; any other exception propagates.
                    try { wb = OXMLReader.LoadWorkbook(filePath); }
                    catch (System.IO.IOException) { PBApp.ShowWarning(string.Format(TxtExcel.UnableToReadFile, filePath), null); }
                    if (wb != null)
                    {
                        //read resource data
                        var ef = SpreadsheetReader.SpreadsheetToDocument(wb);

                        //choose schema            
                        ExchangeSchema exSchema = null;
                        // The schema is matched by exact, case-sensitive Name, and the first match
                        // wins.
                        if (!String.IsNullOrEmpty(ef.SchemaName))
                            exSchema = (from s in ExchangeSchemasManager.Schemas where s.Name.Equals(ef.SchemaName) select s).FirstOrDefault();

                        // The user is asked to choose when the document names no schema or its
                        // name matches none. Cancelling leaves exSchema null, so nothing is
                        // imported.
                        if (exSchema == null)
                        {
                            using (var frmSelectSchema = new FrmSelectSchema(ExchangeSchemasManager.Schemas))
                                if (frmSelectSchema.ShowDialog() == DialogResult.OK)
                                    exSchema = frmSelectSchema.SelectedSchema;
                        }
                        try
                        {
                            //warn about unchanged documents
                            if (!ef.Properties.Modified.HasValue)
                            {
                                // A Modified value of null is treated as an unchanged document.
                                // Any answer but Yes throws AbortOperationException, which the
                                // empty catch below turns into a silent stop.
                                var result = MessageBox.Show(string.Format(TxtExcel.DocumentNotChanged, System.IO.Path.GetFileName(filePath)), "PlanBridge", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result != DialogResult.Yes)
                                    throw new AbortOperationException();
                            }

                            //write data to the MSProject and save changes
                            if (exSchema != null)
                            {
                                // Import runs only when a schema was resolved. Afterwards the
                                // tracked document with this guid gets both its returned and
                                // imported times set to now.
                                ExchangeDocumentImporter documentImporter = new ExchangeDocumentImporter(PBApp.MSPApp, project, exSchema);
                                documentImporter.Import(ef);

                                //Modify tracking data about returned documents
                                var tracker = ExportedDocumentTracker.Instance;
                                // ModifyRow keeps Returned at the later of now and the stored
                                // value, and writes the tracking file even when no tracked
                                // document has this guid.
                                tracker.ModifyRow(ef.Properties.DocumentGuid, DateTime.Now, DateTime.Now);

                                MessageBox.Show(TxtExcel.ImportCompleted, "PlanBridge", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        catch (RestrictionException x)
                        {
                            // Restriction errors raised during the import are handed to Policy for
                            // handling.
                            Policy.HandleRestrictionException(x);
                        }
                        catch (AbortOperationException) { }
                    }
                }
            }
        }
    }
}
