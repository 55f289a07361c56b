/*
 * Base for exchange-document managers: it holds the Project application, the project and the
 * exchange schema, which derived classes read through protected properties.
 */
using MSP = Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExcelExchange.Schema;

namespace ProjectCommunicator.ExcelExchange
{
    public abstract class ExchangeDocumentManager
    {
        public ExchangeDocumentManager(MSP.Application app, MSP.Project project, ExchangeSchema schema)
        {
            this.schema = schema;
            this.app = app;
            this.project = project;
        }

        protected ExchangeSchema schema { get; set; }
        protected MSP.Application app { get; set; }
        protected MSP.Project project { get; set; }
    }
}
