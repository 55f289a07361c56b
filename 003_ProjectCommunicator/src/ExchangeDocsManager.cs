/*
 * Abstract base that keeps the Microsoft Project application, the open project and an exchange
 * schema, all set by its constructor, so derived classes share them through protected properties.
 */
using Microsoft.Office.Interop.MSProject;
using ProjectCommunicator.ExchangeSchema;

namespace ProjectCommunicator
{
    public abstract class ExchangeDocsManager
    {

        #region Properties
        /// <summary>
        /// Qualified twice because the bare name ExchangeSchema resolves to the namespace, not the
        /// type.
        /// </summary>
        protected ExchangeSchema.ExchangeSchema schema { get; set; }
        protected Application app { get; set; }
        protected Project project { get; set; }
        #endregion Properties

        public ExchangeDocsManager(Application app, Project project, ExchangeSchema.ExchangeSchema schema)
        {
            this.schema = schema;
            this.app = app;
            this.project = project;
        }
    }
}
