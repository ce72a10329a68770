/*
 * Pairs an enum value with a translated string. Trova returns the first list entry whose Enum
 * equals the requested value. It returns null for a null list, no match, or a blank or unparseable
 * name. The string overload also accepts numeric text through Enum.TryParse.
 */
using System;
using System.Collections.Generic;

namespace MITEVEX.Lang
{
  public class EnumTrans<T> where T : struct
  {
    private T _ENUM;
    private string _TRANS;


    public EnumTrans()
    {
    }

    public T Enum
    {
      get { return _ENUM; }
      set { _ENUM = value; }
    }
    public string Trans
    {
      get { return _TRANS; }
      set { _TRANS = value; }
    }

    public static EnumTrans<T> Trova(List<EnumTrans<T>> list, T val)
    {
      if (list != null)
      {
        foreach (var item in list)
        {
          if (item.Enum.Equals(val))
          {
            return item;
          }
        }
      }
      return null;
    }

    public static EnumTrans<T> Trova(List<EnumTrans<T>> list, string enumToEval)
    {
      if (!string.IsNullOrWhiteSpace(enumToEval))
      {
        T val;
        if (System.Enum.TryParse<T>(enumToEval, out val))
        {
          return Trova(list, val);
        }
      }
      return null;
    }
  }
}
