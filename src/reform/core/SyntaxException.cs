using System;

namespace reform.core
{
	/// <summary>Indicates parameters that do not follow the syntax required by the command they are given to.</summary>
	public class SyntaxException : Exception
	{
		/// <summary>Reports the misuse in the Exception.Message string.</summary>
		/// <param name='message'>The contents of the Exception.Message string should this exception be thrown.</param>
		public SyntaxException(string message) : base(message)
		{ }
	}
}
