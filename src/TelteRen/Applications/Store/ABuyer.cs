/*
 * Buyer objects carry optional completion and cancel callbacks plus a message and an error for the
 * store to fill in. onIsClose tells whether a given product belongs to this buyer. The
 * product-specific buyers match exactly one product class and have no cancel callback.
 */
namespace TelteRen.Applications.Store
{
  public class ABuyer
  {
    /// <summary>
    /// Protected, so outside code can attach handlers only through the constructor.
    /// </summary>
    protected event Obbelia.SystemProgram.eventVoid signal_buyCompleted;
    protected event Obbelia.SystemProgram.eventVoid signal_buyCanceled;

    public ABuyer()
    {
    }

    public ABuyer( Obbelia.SystemProgram.eventVoid buyCompleted, Obbelia.SystemProgram.eventVoid buyCanceled ) 
    {
      signal_buyCompleted += buyCompleted;
      signal_buyCanceled  += buyCanceled;
    }

    public void buyCompleted()
    {
      // With no handler attached, the call does nothing.
      if( signal_buyCompleted != null )
        signal_buyCompleted();
    }

    public void buyCanceled()
    {
      if( signal_buyCanceled != null )
        signal_buyCanceled();
    }

    /// <summary>
    /// The base buyer matches no product.
    /// </summary>
    public virtual bool onIsClose( AProduct product )
    {
      return false;
    }

    private string mMessage;
    private string mError;

    /// <summary>
    /// Afterwards both isMessage and isError return false.
    /// </summary>
    public void clear()
    {
      mMessage = null;
      mError = null;
    }

    public void setMessage( string msg )
    {
      mMessage = msg;
    }

    public bool isMessage()
    {
      return mMessage != null;
    }

    /// <summary>
    /// Returns an empty string when unset. isMessage is the way to tell "not set" apart from an
    /// empty message.
    /// </summary>
    public string message
    {
      get
      {
        if( mMessage != null )
        {
          return mMessage;
        }
        return string.Empty;
      }
    }

    public void setError( string er )
    {
      mError = er;
    }

    public string error
    {
      get
      {
        if( mError != null )
        {
          return mError;
        }
        return string.Empty;
      }
    }

    public bool isError()
    {
      return mError != null;
    }
  }

  public class ABuyer_products : ABuyer
  {
    public ABuyer_products()
    {
    }

    public ABuyer_products( Obbelia.SystemProgram.eventVoid buyCompleted, Obbelia.SystemProgram.eventVoid buyCanceled )
        : base( buyCompleted, buyCanceled )
    { }
  }

  public class ABuyer_coins : ABuyer
  {
    /// <summary>
    /// Chains to null callbacks. Adding null to an event leaves it without handlers, so
    /// buyCompleted and buyCanceled do nothing.
    /// </summary>
    public ABuyer_coins()
      : this( null, null )
    {
    }

    public ABuyer_coins( Obbelia.SystemProgram.eventVoid buyCompleted, Obbelia.SystemProgram.eventVoid buyCanceled )
      : base( buyCompleted, buyCanceled ) {}
  }

  #region Покупатели

  public class ABuyer_stepUndo : ABuyer_products
  {
    public ABuyer_stepUndo( Obbelia.SystemProgram.eventVoid buyCompleted )
        : base( buyCompleted, null )
    { }

    /// <summary>
    /// The "is" test also matches subclasses of AProduct_stepUndo.
    /// </summary>
    public override bool onIsClose( AProduct product )
    {
      if( !( product is AProduct_stepUndo ) )
        return false;
      return true;
    }
  }

  public class ABuyer_stone : ABuyer_products
  {
    public ABuyer_stone( Obbelia.SystemProgram.eventVoid buyCompleted )
        : base( buyCompleted, null )
    { }

    public override bool onIsClose( AProduct product )
    {
      if( !( product is AProduct_stone ) )
        return false;
      return true;
    }
  }

  public class ABuyer_seeds : ABuyer_products
  {
    public ABuyer_seeds( Obbelia.SystemProgram.eventVoid buyCompleted )
        : base( buyCompleted, null )
    { }

    public override bool onIsClose( AProduct product )
    {
      if( !( product is AProduct_seeds ) )
        return false;
      return true;
    }
  }

  public class ABuyer_findMove : ABuyer_products
  {
    public ABuyer_findMove( Obbelia.SystemProgram.eventVoid buyCompleted )
        : base( buyCompleted, null )
    { }

    public override bool onIsClose( AProduct product )
    {
      if( !( product is AProduct_findMove ) )
        return false;
      return true;
    }
  }

  #endregion
}
