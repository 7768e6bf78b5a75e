/*
 * Maps a score to friend-gift send and receive limits. The score's current Score achievement gives
 * an index, and the _RANK_ entry keyed by index + 1 supplies the limit.
 */
using System;

namespace Jalbevo
{
    public static class FRIEND_GIFT_DEFINE
    {
        public static int MaxSend(int score)
        {
            _ACHIEVE_ achieve =_ACHIEVE_.FindCurrent(_ACHIEVE_.Type.Score,score);
            if (null == achieve )
            {
                return 0;
            }

            // For example, an achievement with index 0 reads rank 1. If there is no achievement or
            // no rank entry, the result is 0.
            _RANK_ rank = XmlData<uint,_RANK_>.GetData((uint)(achieve.index+1));
            if (null == rank)
            {
                return 0;
            }
            return rank.friend_gift_send;
        }

        public static int MaxGet(int score)
        {
            _ACHIEVE_ achieve =_ACHIEVE_.FindCurrent(_ACHIEVE_.Type.Score,score);
            if (null == achieve )
            {
                return 0;
            }

            _RANK_ rank = XmlData<uint,_RANK_>.GetData((uint)(achieve.index+1));
            if (null == rank)
            {
                return 0;
            }
            return rank.friend_gift_get;
        }
    }
}
