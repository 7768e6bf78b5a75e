/*
 * Describes one store row with its type, coin amount, bonus, and localized currency and price;
 * TYPE numbering starts with Ad at 0.
 */
using UnityEngine;
using Fennorel;

namespace Jalbevo {
	// STORE.xml
	public class _STORE_ : XmlData<_STORE_>
	{
		public enum TYPE
		{
			Ad,
			Coin,
			Ticket,
		}

		public TYPE			type		= (TYPE)GetInt("type");
		public int			coin		= GetInt("coin");
		public int			bouns		= GetInt("bouns");
		public MultiString		currency	= GetMultiString("currency");
		public MultiString		price		= GetMultiString("price");
	}

}
