/// <summary>
/// Ids of the string table's texts, named after their text.
/// </summary>
public enum _STRING_ : uint
{
    __221 = 2001,
    __222,
    FB好友,
    FB邀請,
    一鍵全送出,
    請成為好友吧__,
    ___好友是無法連上FB__,
    增加,
    人數,
    一鍵全接受,
    送出,
    邀請__人數___,
    領取獎勵,
    次数___,
    獎勵,
    連線失敗,
    要接受全部好友的邀请吗__,
}
