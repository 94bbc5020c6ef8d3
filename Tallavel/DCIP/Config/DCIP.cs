/*
 * Typed collections over CollectionBase for DCIP configuration items: I/O functions, gateways,
 * entries, display texts and I/Os. Each class passes its calls to the inherited List, so order,
 * duplicates and lookups follow that list. Removing by position checks the range first, so a bad
 * index raises IndexOutOfRangeException. Reading by position casts the stored object back to the
 * element type; only the gateway collection turns a failed read into null instead of an exception.
 */
using System;
using System.Collections;

namespace Tallavel.DCIP.Config
{
  public class DCIPIOFunctionCollection : System.Collections.CollectionBase
  {

    public void Add(DCIPIOFunction inout)
    {
      List.Add(inout);
    }

    public void Remove(int index)
    {
      // Valid positions run from 0 to Count-1; with Count 3, index 3 or -1 throws here before the
      // list is touched, so callers get IndexOutOfRangeException and not the list's own exception.
      if (index > Count - 1 || index < 0)
      {
        throw new System.IndexOutOfRangeException();
      }
      else
      {
        List.RemoveAt(index);
      }
    }

    public DCIPIOFunction this[int Index]
    {
      get
      {
        // Unlike Remove(int), the index is not range-checked here, so a bad index raises the
        // list's own exception.
        return ((DCIPIOFunction)(List[Index]));
      }
    }

    public int IndexOf(DCIPIOFunction value)
    {
      // Gives -1 when value is absent, and the first position when the same value appears more
      // than once.
      return (List.IndexOf(value));
    }

    public void Insert(int index, DCIPIOFunction value)
    {
      // An index equal to Count is allowed and appends the value at the end.
      List.Insert(index, value);
    }

    public void Remove(DCIPIOFunction value)
    {
      // Matching uses Equals, so only the first equal element is removed.
      List.Remove(value);
    }

    public bool Contains(DCIPIOFunction value)
    {
      // Membership uses Equals, not the element's position.
      return (List.Contains(value));
    }

  }

  public class DCIPGatewayCollection : System.Collections.CollectionBase
  {

    public void Add(DCIPGateway gateway)
    {
      List.Add(gateway);
    }

    public void Remove(int index)
    {
      if (index > Count - 1 || index < 0)
      {
        throw new System.IndexOutOfRangeException();
      }
      else
      {
        List.RemoveAt(index);
      }
    }

    public DCIPGateway this[int Index]
    {
      get
      {
        // Any failure, such as an index outside 0 to Count-1, is caught and turned into null, so
        // callers must check for null rather than expect an exception.
        try
        {
          return ((DCIPGateway)(List[Index]));
        }
        catch
        {
          return null;
        }
      }
    }


    public int IndexOf(DCIPGateway value)
    {
      return (List.IndexOf(value));
    }

    public void Insert(int index, DCIPGateway value)
    {
      List.Insert(index, value);
    }

    public void Remove(DCIPGateway value)
    {
      List.Remove(value);
    }

    public bool Contains(DCIPGateway value)
    {
      return (List.Contains(value));
    }
  }

  public class DCIPEntryCollection : System.Collections.CollectionBase
  {

    public void Add(DCIPEntry device)
    {
      List.Add(device);
    }

    public void Remove(int index)
    {
      if (index > Count - 1 || index < 0)
      {
        throw new System.IndexOutOfRangeException();
      }
      else
      {
        List.RemoveAt(index);
      }
    }

    public DCIPEntry this[int Index]
    {
      get
      {
        return ((DCIPEntry)(List[Index]));
      }
    }

    public int IndexOf(DCIPEntry value)
    {
      return (List.IndexOf(value));
    }

    public void Insert(int index, DCIPEntry value)
    {
      List.Insert(index, value);
    }

    public void Remove(DCIPEntry value)
    {
      List.Remove(value);
    }

    public bool Contains(DCIPEntry value)
    {
      return (List.Contains(value));
    }
  }

  public class DCIPDisplaytextCollection : System.Collections.CollectionBase
  {

    public void Add(DCIPDisplaytext displaytext)
    {
      List.Add(displaytext);
    }

    public void Remove(int index)
    {
      if (index > Count - 1 || index < 0)
      {
        throw new System.IndexOutOfRangeException();
      }
      else
      {
        List.RemoveAt(index);
      }
    }

    public DCIPDisplaytext this[int Index]
    {
      get
      {
        return ((DCIPDisplaytext)(List[Index]));
      }
    }

    public int IndexOf(DCIPDisplaytext value)
    {
      return (List.IndexOf(value));
    }

    public void Insert(int index, DCIPDisplaytext value)
    {
      List.Insert(index, value);
    }

    public void Remove(DCIPDisplaytext value)
    {
      List.Remove(value);
    }

    public bool Contains(DCIPDisplaytext value)
    {
      return (List.Contains(value));
    }
  }

  public class DCIPIOCollection : System.Collections.CollectionBase
  {

    public void Add(DCIPIO inout)
    {
      List.Add(inout);
    }

    public void Remove(int index)
    {
      if (index > Count - 1 || index < 0)
      {
        throw new System.IndexOutOfRangeException();
      }
      else
      {
        List.RemoveAt(index);
      }
    }

    public DCIPIO this[int Index]
    {
      get
      {
        return ((DCIPIO)(List[Index]));
      }
    }

    public int IndexOf(DCIPIO value)
    {
      return (List.IndexOf(value));
    }

    public void Insert(int index, DCIPIO value)
    {
      List.Insert(index, value);
    }

    public void Remove(DCIPIO value)
    {
      List.Remove(value);
    }

    public bool Contains(DCIPIO value)
    {
      return (List.Contains(value));
    }

  }
}
