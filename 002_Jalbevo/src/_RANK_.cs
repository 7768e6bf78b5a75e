/*
 * Holds one rank row: title and tip numbers, a list of comment numbers, and ticket and friend-gift
 * counts.
 */
using UnityEngine;
using Fennorel;

namespace Jalbevo {
	// RANK.xml
	public class _RANK_ : XmlData<_RANK_>
	{
		public uint			title			= GetUInt("title");
		public uint			tip				= GetUInt("tip");
		public uint[]		comment			= GetUIntToList("comment");
		public int			ticket_num		= GetInt("ticket_num");
		public int			friend_gift_send	= GetInt("friend_gift_send");
		public int			friend_gift_get	= GetInt("friend_gift_get");
	}

}
