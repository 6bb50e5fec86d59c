/*
 * Declares a factory that builds a T from string arguments and reports the name of that type.
 */
namespace reform.core
{
	public interface FactoryCreator<T>
	{
		T create(params string[] args);
		string TypeName { get; }
	}
}
