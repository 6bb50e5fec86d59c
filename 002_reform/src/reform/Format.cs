namespace reform
{
  public class Format 
  {
    public long Id          {
                              get {return id_;}
                              protected set {id_=value;}
                            }       
    protected long id_ = 0;
  }
}
