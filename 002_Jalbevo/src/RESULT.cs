namespace Jalbevo
{
    /// <summary>
    /// Outcome of a check or a request, carried in replies as a uint. OK and its other names are
    /// 0; every other value is also the id of the string that tells the player of it.
    /// </summary>
    public enum RESULT : uint
    {
        OK = 0,
        SUCCESS = OK,
        RESULT_OK = OK,
        EC_OK = OK,
        NONE = OK,

        DATA_ERROR = 1001,
        PROJECT_VERSION_WRONG,
        SYSTEM_MAINTENANCE,
        ERROR_SERVER_IS_FULL,
        ERROR_INCORRECT_CONN,
        ERROR_NOT_EXIST_ACCOUNT,
        ERROR_NOT_ENOUGH_NAME,
        ERROR_INCORRECT_PASSWD,
        LOGIN_TYPE_NOT_FB,
        TWITTER_AUTH_REJECT,
        EC_TWITTER_FAILED,
        twitter_not_login,
        WRONG_1_0001,
        NAME_IS_NULL,
        NAME_TOO_LONG,
        STRING_TOO_LONG,
        WRAP_WORD,
        SPECIAL_WORD,
        FILTER_WORD,
        RESERVED_WORD,
        ALREADY_USE_CHARACTER,
        NO_POINT,
        TICKET_NOT_ENOUGH,
        CLASS_NOT_ENOUGH,
        FAILED_BOSS_AVAILABLE,
        BUY_STORE_TYPE_ERROR,
        ADVERTISE_INTERVAL,
        CHARACTER_AD_RESET_NOT_DONE,
        NO_ADDITION_SCORE_OR_COIN,
        FB_INVITE_FAIL,
        FB_INVITE_GIFT_ALL_GET,
        INVITE_TAR_IS_ME,
        NO_PLAYERS_CAN_INVITE,
        MY_FRIEND_IS_FULL,
        MY_FRIEND_INVITE_IS_FULL,
        MY_FRIEND_GIFT_SEND_LIMIT,
        FRIEND_GIFT_ALREADY_SEND,
        FRIEND_SEND_GIFT_FAIL,
        NO_FRIEND_GIFT_TARGET,
        ERROR_CANT_SEND_GIFT_NOT_POSSIBLE_YET,
        ERROR_CANT_SEND_GIFT_ALREADY_RECEIVED,
    }
}
