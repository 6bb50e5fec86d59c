using System;
using System.Collections.Generic;

namespace reform
{
  public class Reformer
  {
    public Source create(string type, params string[] args)
    {
      Source source = sourceFactory_.create(type,args);
      sources_.Add(source);
      sourceMonitor_.AddSource(source);
      return source;
    }
    public void close(Source target)
    {
      sourceMonitor_.RemoveSource(target);
      sources_.Remove(target);
    }
    public void link(Source fromSource, Source toSource)
    {
      sourceMonitor_.AddSourceMapping(fromSource,toSource);
    }
    public void link(Source fromSource, Format[] fromTypes,
                     Source toSource, Format toType)
    {
      throw new Exception("This functionality is not currently implemented.");
    }
    public void unlink(Source fromSource, Source toSource)
    {
      sourceMonitor_.RemoveSourceMapping(fromSource,toSource);      
    }
    public void unlink(Source fromSource, Format[] fromTypes,
                       Source toSource, Format toType)
    {
      throw new Exception("This functionality is not currently implemented.");
    }
    public List<Source> sources
    {
      get { return sources_; }
    }
    public List<Format> formats
    {
      get { return formats_; }
    }

    protected List<Source> sources_ = new List<Source> ();
    protected List<Format> formats_ = new List<Format> ();
    protected Factory<Source> sourceFactory_ = new Factory<Source>();
    protected SourceMonitor sourceMonitor_ = new SourceMonitor();
  }
}
