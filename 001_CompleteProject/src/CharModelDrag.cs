/*
 * Passes every drag on this object to the assigned CharObj's UI_ModelDrag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CharModelDrag : MonoBehaviour, IDragHandler
{
    public CharObj m_CharObj;

    public void OnDrag(PointerEventData eventData)
    {
        m_CharObj.UI_ModelDrag(eventData);
    }
}
