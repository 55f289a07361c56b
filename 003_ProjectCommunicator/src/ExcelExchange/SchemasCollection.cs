/*
 * Wraps an ExchangeSchema array that can be enumerated and appended to, which is the Add and
 * IEnumerable pair that XmlSerializer expects of a collection.
 */
using System.Collections;
using ProjectCommunicator.ExcelExchange.Schema;

namespace ProjectCommunicator.ExcelExchange
{
    public class SchemasCollection : IEnumerable

    {
        private ExchangeSchema[] schemas = new ExchangeSchema[0];

        public ExchangeSchema[] Schemas
        {
            get { return schemas; }
            set { schemas = value; }
        }

        public void Add(object schema)
        {
            var oldSchemas = schemas;
            // Each Add allocates an array one slot larger and copies the old items into it, e.g.
            // two schemas become a three-slot array with the new one last.
            schemas = new ExchangeSchema[schemas.Length + 1];
            int i = 0;
            for (; i < oldSchemas.Length; i++)
                schemas[i] = oldSchemas[i];
            schemas[i] = (ExchangeSchema)schema;
        }



        #region IEnumerable Members

         System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.schemas.GetEnumerator();
        }
        #endregion
    }
}
