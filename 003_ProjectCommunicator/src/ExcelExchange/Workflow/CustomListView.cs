/*
 * Thin BetterListView subclass adding nothing beyond the base constructor.
 */
using System.Windows.Forms;

namespace ProjectCommunicator.ExcelExchange.Workflow
{
    public class CustomListView : ComponentOwl.BetterListView.BetterListView
    {
        public CustomListView() : base() { }
    }
}
