using System;

namespace reform.core
{
	/// <summary>Indicates a misuse of methods not allowed by a given SourceMode
	/// Specifically this should be thrown when Write() is called on an IN mode source or when
	/// Read() is called on an OUT mode source.</summary>
	public class SourceModeException : Exception
	{
		/// <summary>Simple default constructor.</summary>
		public SourceModeException() : base("Source mode does not support requested action.")
		{ }
		
		/// <summary>Allows overriding the default message that is reported on exception thrown.</summary>
		/// <param name='message'>The contents of the Exception.Message string should this exception be thrown.</param>
		public SourceModeException(string message) : base(message)
		{ }
	}
}
