/*
 * Fills a sorted list box with the given schemas and, once OK is pressed with one selected, leaves
 * the chosen schema in SelectedSchema; Cancel closes the dialog without a choice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ProjectCommunicator.ExcelExchange.Schema;

namespace ProjectCommunicator.ExcelExchange
{
	public partial class FrmSelectSchema : Form
	{
		public FrmSelectSchema(List<ExchangeSchema> schemas)
		{
			InitializeComponent();
			foreach (ExchangeSchema schema in schemas)
			{
				schemasList.Items.Add(schema);
			}
		}

		public ExchangeSchema SelectedSchema
		{
			// Gives null while nothing is selected. The items are the ExchangeSchema objects
			// themselves, so each one's ToString is the text the list shows.
			get { return (ExchangeSchema)schemasList.SelectedItem; }
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// OK closes the dialog only when a schema is chosen.
			if (SelectedSchema == null)
			{
				PBApp.ShowWarning(TxtExcel.FSS_SchemaNotSelected);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
