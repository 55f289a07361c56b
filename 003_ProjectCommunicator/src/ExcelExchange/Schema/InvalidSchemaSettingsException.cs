/*
 * An exception type with no message or data of its own.
 */
using System;

namespace ProjectCommunicator.ExcelExchange.Schema
{
    public class InvalidSchemaSettingsException : Exception
    {
        public InvalidSchemaSettingsException()
            : base()
        {
        }
    }

}
