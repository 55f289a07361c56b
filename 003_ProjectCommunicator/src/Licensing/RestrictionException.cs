using System;

namespace ProjectCommunicator.Licensing
{
	/// <summary>
	/// Thrown when an unregistered copy is asked for more than it may do.
	/// </summary>
	public class RestrictionException : Exception
	{
		public RestrictionException( string message )
			: base( message )
		{
		}
	}
}
