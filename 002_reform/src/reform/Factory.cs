using System;
using System.Collections.Generic; //Dictionary

namespace reform
{
  public class Factory<T>
  {
    public T create(string type, params string[] args)
    {
      Creator<T> creator;        
      bool valid = creators_.TryGetValue(type,out creator);
      if (!valid) { throw new Exception(
                      String.Format("Type-name \"{0}\" is invalid.",type)); }

      return creator.create(args);
    }

    protected Dictionary<string,Creator<T>> creators_ = new Dictionary
      <string,Creator<T>>();
  }
}
