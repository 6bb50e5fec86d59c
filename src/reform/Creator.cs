/*
 * Abstract base whose create builds a T from string arguments.
 */
namespace reform
{
  public abstract class Creator<T>
  {
    public abstract T create(params string[] args);
  }
}
