using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ProjectCommunicator
{
	/// <summary>
	/// The events of one operation, kept for the user and written to the trace. The log counts as
	/// empty while it holds no warning or error.
	/// </summary>
	public class OperationLog
	{
		private static readonly TraceSource traceSrc;

		static OperationLog()
		{
			traceSrc = new TraceSource( "OperationLog", SourceLevels.All );

			var listener = Trace.Listeners["MainListener"];
			if (listener != null)
			{
				traceSrc.Listeners.Add( listener );
			}
		}

		private readonly List<KeyValuePair<TraceEventType, string>> entries = new List<KeyValuePair<TraceEventType, string>>();

		/// <summary>
		/// The logged lines with their event types, in order.
		/// </summary>
		public IList<KeyValuePair<TraceEventType, string>> Entries
		{
			get { return entries; }
		}

		public bool IsEmpty
		{
			get { return !entries.Any( e => e.Key <= TraceEventType.Warning ); }
		}

		/// <summary>
		/// A format whose placeholders the arguments don't fill is logged as it stands.
		/// </summary>
		public void TraceEvent( EventGenerator ev, params object[] args )
		{
			string text;
			try
			{
				text = string.Format( ev.Format, args );
			}
			catch (FormatException)
			{
				text = ev.Format;
			}
			add( ev.Type, ev.Id, text );
		}

		public void TraceException( Exception ex )
		{
			add( TraceEventType.Error, 0, ex.Message );
		}

		public void Flush()
		{
			traceSrc.Flush();
		}

		private void add( TraceEventType type, int id, string text )
		{
			entries.Add( new KeyValuePair<TraceEventType, string>( type, text ) );
			traceSrc.TraceEvent( type, id, text );
		}
	}
}
