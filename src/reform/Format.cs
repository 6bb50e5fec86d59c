/*
 * Base for data formats: a numeric id that only subclasses can set, described by default as
 * "format" followed by the id.
 */
namespace reform
{
  public class Format 
  {
    public long Id          {
                              get {return id_;}
                              protected set {id_=value;}
                            }       
    public virtual string Description()
    {
      return "format " + id_;
    }
    protected long id_ = 0;
  }
}
