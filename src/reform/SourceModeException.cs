/*
 * Thrown when a source is asked to read or write against its mode.
 */
using System;

namespace reform
{
  public class SourceModeException : Exception
  {
    public SourceModeException() 
      :base("Source mode does not support requested action.") {}
    public SourceModeException(string message) 
      :base(message) {}
  }
}
