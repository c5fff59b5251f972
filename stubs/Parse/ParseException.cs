// Stand-in for the Parse SDK's ParseException: the error a faulted task carries.
using System;

namespace Parse
{
	public class ParseException : Exception
	{
		public ParseException(string message) : base(message) { }
	}
}
