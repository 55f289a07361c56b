/*
 * Shows the documents tracked by ExportedDocumentTracker in a grouped list view and runs
 * DocWorkflowActions on them: receive, import, repeat export, open and delete. A
 * FilteredBindingList over the tracker's Documents feeds GridViewManager. Each ListChanged on it
 * regroups the view, and the "show loaded items" checkbox switches a filter that hides imported
 * documents. Every action is wrapped in BeginUpdate/EndUpdate. The selection handler enables only
 * the buttons whose preconditions the current selection meets. Size and location are kept in the
 * settings in the same way as the other forms.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ProjectCommunicator.Utilities;
using ComponentOwl.BetterListView;

namespace ProjectCommunicator.ExcelExchange.Workflow
{
	public partial class FrmDocWorkflow : Form
	{
		/// <summary>
		/// Binds the documents to listView and regroups its items when the list changes.
		/// </summary>
		private GridViewManager gm;

		string fp = Settings.SettingsStore.SettingsDirectory + "DocumentTracking.xml";

		private FilteredBindingList<ExportedDocument> documents;						// Zdroj pro GUI
		
		#region Constructor / Destructor

		public FrmDocWorkflow()
		{
			InitializeComponent();

			helpProvider1.HelpNamespace = PBApp.Folder + "PlanBridge.chm";
			listView.SelectedItemsChanged += listView_SelectedItemsChanged;

			gm = new GridViewManager(listView);

			// Each entry pairs a localized header with the ExportedDocument property name shown in
			// that column.
			CustomColumnInfo[] columns = new CustomColumnInfo[] {
				new CustomColumnInfo(TxtWorkflow.Frm_Recipient	, "Recepient"	, true),
				new CustomColumnInfo(TxtWorkflow.Frm_Address	, "Address"		, true),
				new CustomColumnInfo(TxtWorkflow.Frm_Filename	, "FileName"	, true),
				new CustomColumnInfo(TxtWorkflow.Frm_LastSent	, "LastSent"	, true),
				new CustomColumnInfo(TxtWorkflow.Frm_ReturnTill	, "ReturnTill"	, true),
				new CustomColumnInfo(TxtWorkflow.Frm_Returned	, "Returned"	, true),
				new CustomColumnInfo(TxtWorkflow.Frm_LastImported, "LastImported", true)
			};

			// Filtrovatelný pohled na stejná data
			documents = new FilteredBindingList<ExportedDocument>(ExportedDocumentTracker.Instance.Documents);

			// nameof keeps the key property name in step with ExportedDocument; it is spelled
			// Recepient as in that class.
			gm.InitGrid<ExportedDocument>(documents, nameof(ExportedDocument.Recepient), columns);

			documents.ListChanged += FrmDocWorkflow_ListChanged;

			// Setting Checked fires CheckedChanged only when the value changes, so the filter is
			// applied explicitly to make sure it holds from the start.
			showLoadedItems.Checked = false;
			updateListViewFilter();

		}

		/// <summary>
		/// The designer sets no CancelButton on this form, so Escape is caught here to close it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				Close();
				return true;    // signal that we've processed this key
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		#region Událostí z dokumentu

		/// <summary>
		/// Regrouping runs on every change of the filtered view, so groups stay in step with added,
		/// removed or edited documents.
		/// </summary>
		private void FrmDocWorkflow_ListChanged(object sender, ListChangedEventArgs e)
		{
			listView.BeginUpdate();
			gm.GroupListViewItems();
			listView.EndUpdate();
		}

		#endregion

		#region Button events

		private void receiveButton_Click(object sender, EventArgs e)
		{
			// Reports the form and button names joined by a dot, for example
			// "FrmDocWorkflow.receiveButton".
			WebInformer.ReportRibbon(this.Name + "." + receiveButton.Name);

			listView.BeginUpdate();
			DocWorkflowActions.ReceiveCheckDocuments();
			listView.EndUpdate();
		}

		private void importButton_Click(object sender, EventArgs e)
		{
			WebInformer.ReportRibbon(this.Name + "." + importButton.Name);

			if(listView.SelectedValues.Count > 0)
			{
				listView.BeginUpdate();
				DocWorkflowActions.Import(listView.SelectedValues.Cast<ExportedDocument>());
				listView.EndUpdate();
			}
		}

		private void repeatExportButton_Click(object sender, EventArgs e)
		{
			WebInformer.ReportRibbon(this.Name + "." + repeatExportButton.Name);

			if(listView.SelectedValues.Count > 0)
			{
				// Only the first selected document is exported again; any other selected rows are
				// ignored.
				ExportedDocument doc = listView.SelectedValues.FirstOrDefault() as ExportedDocument;
				if(doc != null)
				{
					listView.BeginUpdate();
					DocWorkflowActions.RepeatExport(doc);
					listView.EndUpdate();
				}
			}
		}

		#endregion

		#region ListView Events

		/// <summary>
		/// Vybraná položka musí být 
		/// a) první z vybraných,
		/// b) node s dokumenty (t.j. potomek druhé úrovně)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventArgs"></param>
		void listView_SelectedItemsChanged(object sender, BetterListViewSelectedItemsChangedEventArgs eventArgs)
		{

			bool repEnable = false;
			bool opEnable = false;
			bool cmddelEnable = false;
			bool cmdimpEnable = false;

			int cnt = listView.SelectedItems.Count;								// Počet vybraných

			if (cnt > 0)
			{
				cmddelEnable = true;										// Dále pokud je něco vybraného, umožní se smazat
				cmdimpEnable = true;										// Import na vybrané
				BetterListViewGroup group = listView.SelectedItems[0].Group;			// Určit skupinu prvního z vybraných
				// Repeat export also needs the selection to be a whole group: the group's item
				// count must equal the selection count. For example, with a group of 3 items,
				// selecting all 3 enables it but selecting 2 does not.
				if (group != null && group.Items.Count == cnt &&					// Musí být něco vybraného
					listView.SelectedItems.FirstOrDefault(											// Všechny vybrané položky musejí být ve stejné skupině
					delegate (BetterListViewItem i)
					{
						return (i.Group != group);
					}) == null)
				repEnable = true;

				// Because && short-circuits, First() runs only when exactly one item is selected.
				if (cnt == 1 && listView.SelectedValues.Cast<ExportedDocument>().First().FilePath != null)		// Umožnit otevřít soubor
					opEnable = true;

			}

			repeatExportButton.Enabled = repEnable;
			delButton.Enabled = cmddelEnable;
			importButton.Enabled = cmdimpEnable;
			openButton.Enabled = opEnable;

		}
		#endregion

		#region Show loaded items filter

		private void showLoadedItems_CheckedChanged(object sender, EventArgs e)
		{
			updateListViewFilter();
		}

		/// <summary>
		/// Aplikuje aktuální filtr dle zaškrtávacího pole "Show loaded items"
		/// </summary>
		private void updateListViewFilter()
		{
			listView.BeginUpdate();

			// When checked, all documents are shown; when unchecked, only documents that have
			// never been imported are kept.
			if (showLoadedItems.Checked)
				documents.RemoveFilter();
			else
				documents.Filter = new FilteredBindingList<ExportedDocument>.ValidateItem(notImported);

			listView.EndUpdate();
		}

		private bool notImported(ExportedDocument item)
		{
			// DateTime.MinValue in LastImported marks a document that has not been imported.
			return item.LastImported == DateTime.MinValue;
		}

		#endregion

		private void FrmDocWorkflow_Shown(object sender, EventArgs e)
		{
			PBApp.FixWindowLocation(this);
			Size = Properties.Settings.Default.DocWorkflowSize;
		}

		private void FrmDocWorkflow_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only the size is stored here; Location is written through the designer's settings
			// binding.
			Properties.Settings.Default.DocWorkflowSize = Size;
		}

		private void openButton_Click(object sender, EventArgs e)
		{
			try
			{
				// An exception is reported to the user; EndUpdate runs either way.
				listView.BeginUpdate();
				foreach (ExportedDocument doc in listView.SelectedValues.Cast<ExportedDocument>())
				{
					if (doc != null)
						DocWorkflowActions.Open(doc);
				}
			}
			catch (Exception ex)
			{
				PBApp.ShowException(ex);
			}
			finally
			{
				listView.EndUpdate();
			}
		}

		private void delButton_Click(object sender, EventArgs e)
		{
			try
			{
				listView.BeginUpdate();
				// All selected documents are passed in one call; any exception is shown to the
				// user and the view is released in finally.
				DocWorkflowActions.Delete(listView.SelectedValues.Cast<ExportedDocument>());
			}
			catch (Exception ex)
			{
				PBApp.ShowException(ex);
			}
			finally
			{
				listView.EndUpdate();
			}
		}

		private void FrmDocWorkflow_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Raising HelpRequested lets helpProvider1 open the help file. Cancel stops the
			// default context-help cursor.
			this.OnHelpRequested(new HelpEventArgs(new System.Drawing.Point()));
			e.Cancel = true;
		}
	}
}
