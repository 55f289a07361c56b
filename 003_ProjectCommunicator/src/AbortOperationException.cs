/*
 * Marks an operation that should be stopped, with no added state or message.
 */
using System;

namespace ProjectCommunicator
{
    public class AbortOperationException : Exception
    {

    }
}
