/*
 * Presents one obtained character as a 3D model with its localized name. SetData builds the model
 * under the rotation transform and freezes its animation. Ani_PlayPartical and Ani_PlayCharAni
 * then turn on the particle effect with a landing sound and switch the model to its win state. On
 * close, any queued ids are handed to a fresh GetCharWnd before this object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Jalbevo;
using UnityEngine.UI;
using System.Linq;
using TMPro;
public class GetCharObj : GeneralObj
{
    public TextMeshProUGUI[] m_Text;
    public Text m_CharName;

    public Transform m_CharTransform;
    public Transform m_CharRotaTransform;
    public Transform m_BoardTrasnform;

    public Transform m_ParticalTransform;
    WaitAnimation m_ModelAni;

    List<uint> m_WaitXids = new List<uint>();

    protected override void Ini()
    {
        // The particle effect and character transform start hidden, so they appear only when
        // switched on later.
        base.Ini();
        m_ParticalTransform.gameObject.SetActive(false);
        m_CharTransform.gameObject.SetActive(false);
    }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        foreach (var text in m_Text)
            BantimeTool.GetString(text, 94);
    }

    public void SetData(uint xid)
    {
        var data = XmlData<uint, _CHARACTER_>.GetData(xid);
        // If no character row exists for xid, nothing is built and m_ModelAni keeps its previous
        // value.
        if (data != null)
        {
            var model = Instantiate(GameMainObj.Load<GameObject>(data.model), m_CharRotaTransform);
            model.transform.localPosition = Vector3.zero;
            model.transform.localScale = Vector3.one * data.ui_scale;
            model.transform.localRotation = Quaternion.identity;
            // Copies the parent's layer onto the model and all its children so it renders like the
            // rotation transform.
            BantimeTool.SetLayerRecursively(model, m_CharRotaTransform.gameObject.layer);

            m_ModelAni = model.GetComponent<WaitAnimation>();
            // SetStop holds the model still until Ani_PlayCharAni switches it to the win state.
            if (m_ModelAni != null)
                m_ModelAni.SetStop();

            m_CharName.text = data.name[GameMainObj.GetLanguage];
        }
    }

    public void Ani_PlayPartical()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/landing");
        m_ParticalTransform.gameObject.SetActive(true);
    }

    public void Ani_PlayCharAni()
    {
        if (m_ModelAni != null)
            m_ModelAni.SetWin();
    }

    public void UI_Close()
    {
        var obj = gameObject;

        if (m_WaitXids.Count > 0)
        {
            // The coroutine runs on GameMainObj because the Destroy below would stop a coroutine
            // owned by this object.
            GameMainObj.g_Self.StartCoroutine(CreateGetCharWnd());
        }

        Destroy(obj);
    }

    IEnumerator CreateGetCharWnd()
    {
        // Waits one frame so the new window is created after this object's destruction has taken
        // effect.
        yield return null;
        GetCharWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/GetCharWnd/GetCharWnd");
        GetCharWnd.g_Self.SetData(m_WaitXids.ToArray());
        GetCharWnd.g_Self.ObjShow();
    }
}
