/*
 * Maps type names to registered creators and builds a T by handing the remaining string arguments
 * to the creator registered under the requested name.
 */
using System;
using System.Collections.Generic; //Dictionary
using reform.core;

namespace reform
{
  public class Factory<T>
  {
    public void AddCreator(FactoryCreator<T> creator)
    {
      // Dictionary.Add throws if a creator with the same TypeName is already registered.
      creators_.Add(creator.TypeName,creator);
    }
    public T create(string type, params string[] args)
    {
      FactoryCreator<T> creator;        
      bool valid = creators_.TryGetValue(type,out creator);
      if (!valid) { throw new Exception(
                      String.Format("Type-name \"{0}\" is invalid.",type)); }

      return creator.create(args);
    }

    protected Dictionary<string,FactoryCreator<T>> creators_ = new Dictionary
      <string,FactoryCreator<T>>();
  }
}
