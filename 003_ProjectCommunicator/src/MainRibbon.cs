using System;
using System.IO;
using System.Windows.Forms;

using ProjectCommunicator.Settings;

namespace ProjectCommunicator
{
	/// <summary>
	/// The add-in's ribbon: the host reads the ribbon XML (Ribbon.xml: a button per command, each with
	/// an id and a label) and calls OnAction with the id of the button clicked.
	/// </summary>
	public class MainRibbon
	{
		public string GetCustomUI()
		{
			using (Stream s = typeof( MainRibbon ).Assembly.GetManifestResourceStream( "ProjectCommunicator.Ribbon.xml" ))
			using (var reader = new StreamReader( s ))
				return reader.ReadToEnd();
		}

		/// <summary>
		/// Every click is reported, and any exception of a command goes to PBApp.HandleCommonException.
		/// </summary>
		public void OnAction( string id )
		{
			WebInformer.ReportRibbon( id );
			try
			{
				switch (id)
				{
					case "CreateColumn":
						ResColumns.Ribbon.CreateColumn();
						break;
					case "EditColumns":
						ResColumns.Ribbon.EditColumns();
						break;
					case "AddColumnsToTable":
						ResColumns.Ribbon.AddColumnsToCurrentTable();
						break;
					case "UpdateColumns":
						ResColumns.Ribbon.UpdateColumnsClick();
						break;
					case "ImportEstimate":
						using (var dlg = new OpenFileDialog())
							if (dlg.ShowDialog() == DialogResult.OK)
								Smeta.SmetaImporter.Import( dlg.FileName );
						break;
					case "Settings":
						using (var frm = new FrmMainSettings())
							frm.ShowDialog();
						break;
					case "ManageSchemas":
						using (var frm = new ExcelExchange.FrmManageSchemas( PBApp.MSPApp, PBApp.MSPApp.ActiveProject ))
							frm.ShowDialog();
						break;
					case "ExportToExcel":
						ExcelExchange.ExportManager.CommonExport();
						break;
					case "ImportFromExcel":
						ExcelExchange.ImportManager.ImportFile();
						break;
					case "SendByEmail":
						ExportManager.CommonExport();
						break;
					case "Documents":
						using (var frm = new ExcelExchange.Workflow.FrmDocWorkflow())
							frm.ShowDialog();
						break;
				}
			}
			catch (Exception ex)
			{
				PBApp.HandleCommonException( ex );
			}
		}
	}
}
