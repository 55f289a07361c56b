using System.Diagnostics;

namespace ProjectCommunicator
{
	/// <summary>
	/// A kind of operation-log event: its trace type, id and text format.
	/// </summary>
	public class EventGenerator
	{
		public EventGenerator( TraceEventType type, int id, string format )
		{
			Type = type;
			Id = id;
			Format = format;
		}

		public TraceEventType Type { get; private set; }
		public int Id { get; private set; }
		public string Format { get; private set; }
	}
}
