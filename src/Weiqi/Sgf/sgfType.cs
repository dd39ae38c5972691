/*
 * Holds SGF move data: SgfAction keeps a flag string and its list of SgfSubAction, and SgfActions
 * keeps an ordered list of SgfAction plus start and end positions. The getters return the stored
 * lists themselves, so caller edits change this data. The toString methods build space-separated
 * text for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Weiqi.Sgf
{
  //--------------------------------------------------------------------------------------------------------
  public class SgfAction //each move (8 243), (9 234)
  {
    private List<SgfSubAction> subActions = new List<SgfSubAction>();
    private String flag;
    //
    public List<SgfSubAction> getAllSubActions()
    {
      return subActions;
    }
    public void setFlag(String s)
    {
      flag = s;
    }
    /// <summary>
    /// Returns the flag set by setFlag, or null if none was set.
    /// </summary>
    public String get()
    {
      return flag;
    }
    public void add(SgfSubAction ssa)
    {
      subActions.Add(ssa);
    }

    public String toString()
    {
      StringBuilder sb = new StringBuilder("");
      // The flag is padded by spaces, and each sub-action's text follows with a leading space.
      sb.Append(" " + flag + " ");// " B[mm] "
      foreach (SgfSubAction ssa in subActions)
      {
        sb.Append(" " + ssa.get());
      }
      return sb.ToString();
    }
  }//end of class SgfAction
  //--------------------------------------------------------------------------------------------------------
  public class SgfActions //every branch B;W;B;B;W;W;W;B
  {
    private List<SgfAction> actions = new List<SgfAction>();

    /// <summary>
    /// Defaults to -1, but the only constructor assigns both positions.
    /// </summary>
    public int startPosition = -1;
    public int endPosition = -1;

    public SgfActions(int start, int end)
    {
      startPosition = start;
      endPosition = end;
    }
    public List<SgfAction> getAllAction()
    {
      return actions;
    }
    public void addAction(SgfAction a)
    {
      actions.Add(a);
    }
    /// <summary>
    /// Creates and appends an empty action, then returns it so the caller can fill it in place.
    /// </summary>
    public SgfAction addAction()
    {
      SgfAction sa = new SgfAction();
      actions.Add(sa);
      return sa;
    }
    //
    public String toString()
    {
      // Text starts with the action count, then each action followed by " * ".
      StringBuilder sb = new StringBuilder(actions.Count() + " ");
      foreach (SgfAction a in actions)
      {
        sb.Append(" " + a.toString() + " * ");
      }
      return sb.ToString();
    }
  }//end of class SgfActions
}
