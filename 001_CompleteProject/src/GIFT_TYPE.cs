/// <summary>
/// What one reward slot of a gift holds (DB_GIFT_DATA.type_1 to type_4); 0 is an empty slot.
/// </summary>
public enum GIFT_TYPE : byte
{
    NONE = 0,
    GET_GOLD,
    GET_EVOL_GEM,
    GET_CHARACTER,
    GET_SKATE_TICKET,
}
