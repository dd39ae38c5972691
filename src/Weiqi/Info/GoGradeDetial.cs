/*
 * Serializes a list of signed-byte grade values as a one-byte count followed by the values; a
 * negative count read back yields an empty list.
 */
using System;
using System.Collections.Generic;
using netclient;

namespace Weiqi.Info
{
  public class GoGradeDetial
  {
    public LinkedList<sbyte> Data = new LinkedList<sbyte>();

    public static GoGradeDetial Read(JServerReader jreader)
    {
      GoGradeDetial result = new GoGradeDetial();
      sbyte count = jreader.ReadSbyte();
      for (int i = 0; i < count; i++)
      {
        sbyte gv = jreader.ReadSbyte();
        result.Data.AddLast(gv);
      }
      return result;
    }

    public static void Write(JServerWriter w, GoGradeDetial r)
    {
      // The count is cast to sbyte, so the length field only holds up to 127 entries.
      w.Write((sbyte)r.Data.Count);
      foreach (sbyte gv in r.Data)
      {
        w.Write(gv);
      }
    }
  }// end of GoGradeDetial
}// end of Weiqi.Info
