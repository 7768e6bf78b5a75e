/*
 * Loads tutorial steps keyed by their step string and numbers them by position once loading ends.
 */
using UnityEngine;
using Fennorel;

namespace Jalbevo {
	// TUTORIAL.xml
	public class _TUTORIAL_ : XmlData<string, _TUTORIAL_>
	{
		public readonly string		step				= GetString("step");
		public readonly string[]	preprocess			= GetStringToList("preprocess");
		public readonly string		process				= GetString("process");
		public readonly float		mask_x				= GetFloat("mask_x");
		public readonly float		mask_y				= GetFloat("mask_y");
		public readonly float		mask_w				= GetFloat("mask_w");
		public readonly float		mask_h				= GetFloat("mask_h");
		public readonly int			comment_pos			= GetInt("comment_pos");
		public readonly MultiString		comment				= GetMultiString("comment");

		/// <summary>
		/// Only this class sets it, in Reader, from the step's position in the loaded collection;
		/// three stored steps get the indexes 0, 1 and 2.
		/// </summary>
		public int index { get; protected set; }

		/// <summary>
		/// Reads the same field as the step member, so each entry's key equals its step.
		/// </summary>
		new public static string KeyFunc() {
			return GetString("step");
		}

		new public static void Reader(System.Xml.XmlTextReader reader) {
			XmlData<string, _TUTORIAL_>.Reader(reader, KeyFunc, Read);

			for (int i = 0; i < XmlData<string, _TUTORIAL_>.Count; ++i) {
				XmlData<string, _TUTORIAL_>.ElementAt(i).index = i;
			}
		}

		new protected static void Read()
		{
			// Rows whose step key is empty are not stored and therefore take no index.
			if (m_Key != System.String.Empty ) {
				m_Datas.Add( m_Key, new _TUTORIAL_() );
			}
		}
	}

}
