using System.Collections.Generic;
using UnityEngine;

namespace Jalbevo
{
    /// <summary>
    /// A text in each language it was given in.
    /// </summary>
    public class MultiString
    {
        Dictionary<SystemLanguage, string> m_Texts = new Dictionary<SystemLanguage, string>();

        public void Add(SystemLanguage language, string text)
        {
            m_Texts[language] = text;
        }

        /// <summary>
        /// A language the text lacks gives the English text, else an empty string.
        /// </summary>
        public string this[SystemLanguage language]
        {
            get
            {
                string text;
                if (m_Texts.TryGetValue(language, out text) || m_Texts.TryGetValue(SystemLanguage.English, out text))
                    return text;
                return string.Empty;
            }
        }
    }
}
