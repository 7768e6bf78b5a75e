global using TalvoviaSystem;
global using BantimeTool = TalvoviaSystem.TalvoviaTool;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalbevo;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TalvoviaSystem
{
    /// <summary>
    /// UI helpers: texts in the chosen language from the string table, the icons, flags and class
    /// badges of the data tables, notes for a result, and small object chores. BantimeTool is the
    /// same class under its other name.
    /// </summary>
    public static class TalvoviaTool
    {
        /// <summary>
        /// The text of string id in the chosen language, formatted with args when there are any.
        /// </summary>
        public static string GetString(this uint id, params object[] args)
        {
            string text = _STRINGDATA_.GetString(GameMainObj.GetLanguage, id);
            return args.Length == 0 ? text : string.Format(text, args);
        }

        public static string GetString(_STRING_ id, params object[] args)
        {
            return GetString((uint)id, args);
        }

        /// <summary>
        /// Shows string id on a text part (Text, TextMeshPro or label) and returns it.
        /// </summary>
        public static string GetString(this Component label, uint id, params object[] args)
        {
            return GetString(label, GetString(id, args));
        }

        /// <summary>
        /// Shows the texts of several string ids, a line each.
        /// </summary>
        public static string GetString(this Component label, uint[] ids)
        {
            string text = string.Join("\n", ids.Select(id => GetString(id)));
            return GetString(label, text);
        }

        static string GetString(Component label, string text)
        {
            if (label is Text t) t.text = text;
            else if (label is TMP_Text tmp) tmp.text = text;
            else if (label is UILabel l) l.text = text;
            return text;
        }

        /// <summary>
        /// Tells the player of a result with the string of the same id.
        /// </summary>
        public static void SendNote(this RESULT result)
        {
            TipWnd.Create(GetString((uint)result), null);
        }

        /// <summary>
        /// The date and time of a last login.
        /// </summary>
        public static void GetLastLogin(this Text text, System.DateTime loginTime)
        {
            text.text = loginTime.ToString("yyyy/MM/dd HH:mm");
        }

        /// <summary>
        /// A maze record (the time left, in ticks) as the seconds the run took, as the rankings
        /// show it.
        /// </summary>
        public static string BestIrairabouToString(uint id, int value)
        {
            return GetString(id, new System.TimeSpan(_VALUE_.GetValue(219) - value).TotalSeconds.ToString("0.00"));
        }

        static Sprite LoadSprite(string path)
        {
            var render = GameMainObj.Load<SpriteRenderer>(path);
            return render != null ? render.sprite : null;
        }

        public static void GetIcon(this Image image, string icon)
        {
            image.sprite = LoadSprite("ResDATA/ICON/" + icon);
        }

        /// <summary>
        /// The head of a character.
        /// </summary>
        public static void GetHead(this Image image, uint charXid)
        {
            var character = XmlData<uint, _CHARACTER_>.GetData(charXid);
            image.sprite = character != null ? LoadSprite("ResDATA/HEAD/" + character.icon) : null;
        }

        /// <summary>
        /// A country's flag.
        /// </summary>
        public static void GetCountry(this Image image, uint countryXid)
        {
            image.sprite = FlagSprite(countryXid);
        }

        /// <summary>
        /// A country's flag, or null for an unknown country.
        /// </summary>
        public static Sprite FlagSprite(uint countryXid)
        {
            var country = XmlData<uint, _COUNTRY_>.GetData(countryXid);
            return country != null ? LoadSprite("ResDATA/FLAG/" + country.flag) : null;
        }

        /// <summary>
        /// A country's name.
        /// </summary>
        public static void GetCountry(this Text text, uint countryXid)
        {
            var country = XmlData<uint, _COUNTRY_>.GetData(countryXid);
            text.text = country != null ? country.name_eng : string.Empty;
        }

        /// <summary>
        /// The badge of a class (the index of the player's score step).
        /// </summary>
        public static void GetClass(this Image image, int classIndex)
        {
            image.sprite = LoadSprite("ResDATA/CLASS/" + classIndex);
        }

        /// <summary>
        /// The name of the class that unlocks something.
        /// </summary>
        public static void GetLock(Text text, int classIndex)
        {
            var cls = _ACHIEVE_.FindCurrentByIndex(_ACHIEVE_.Type.Score, classIndex);
            text.text = cls != null ? cls.name[GameMainObj.GetLanguage] : string.Empty;
        }

        public static void SetLayerRecursively(this GameObject go, int layer)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true))
                t.gameObject.layer = layer;
        }

        /// <summary>
        /// Sizes a grid to hold its active cells, one under another.
        /// </summary>
        public static void SetSizeDelta(UIGrid grid)
        {
            int count = grid.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
            grid.GetComponent<RectTransform>().sizeDelta = new Vector2(grid.cellWidth, count * grid.cellHeight);
        }

        /// <summary>
        /// A new object's place under its parent: at vPos (or the origin), unturned, unscaled.
        /// </summary>
        public static void GameObjectIni<T>(T obj, Vector3 vPos = default(Vector3)) where T : GeneralObj
        {
            obj.transform.localPosition = vPos;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Destroys the objects of a list and empties it.
        /// </summary>
        public static void ClearObj<T>(List<T> objs) where T : Component
        {
            foreach (var obj in objs)
                if (obj != null) Object.Destroy(obj.gameObject);
            objs.Clear();
        }

        public static bool In(this byte value, params byte[] values)
        {
            return values.Contains(value);
        }
    }
}
