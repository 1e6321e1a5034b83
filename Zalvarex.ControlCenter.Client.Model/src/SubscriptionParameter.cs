/*
 * Mutable holder for the shared buffer name and the two filter lists of a subscription. The lists
 * are kept by reference, so later changes the caller makes to them show up when ObjectQuery
 * replays a subscription.
 */
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;

namespace Zalvarex.ControlCenter.Client.Model
{
  internal class SubscriptionParameter
  {
    private string sharedBufferName;
    private List<GFStmt> getFilter;
    private List<CFStmt> cndFilter;

    public string SharedBufferName
    {
      get { return sharedBufferName; }
      set { sharedBufferName = value; }
    }

    public List<GFStmt> GetFilter
    {
      get { return getFilter; }
      set { getFilter = value; }
    }

    public List<CFStmt> CndFilter
    {
      get { return cndFilter; }
      set { cndFilter = value; }
    }

  }
}
