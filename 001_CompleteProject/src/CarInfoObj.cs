/*
 * Holds only a character table key for a panel; Refresh relabels and reapplies the key, and drag
 * events are accepted but ignored.
 */
using Jalbevo;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CarInfoObj : GeneralObj, IDragHandler
{
    public uint Xid { get; private set; }

    public override void Refresh()
    {
        base.Refresh();
        RefreshTextSelf();

        SetData(Xid);
    }

    public void SetData(uint xid)
    {
        Xid = xid;
    }

    public void OnDrag(PointerEventData eventData)
    {}
}
