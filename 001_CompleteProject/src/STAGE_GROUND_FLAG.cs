/// <summary>
/// What a triangle of a stage's ground holds, one bit each, in the order of the stage editor's
/// toggles (toggle i is the i-th value).
/// </summary>
public enum STAGE_GROUND_FLAG
{
    NONE = 0,
    GRASS = 1 << 0,
    SWAMP = 1 << 1,
    FIXED_AIR = 1 << 2,
    FIXED_MATTER = 1 << 3,
    TELEPORT = 1 << 4,
    TELEPORT1 = 1 << 5,
    TELEPORT2 = 1 << 6,
    BURN = 1 << 7,
    ELECTRIC = 1 << 8,
    SMOKE = 1 << 9,
    BOOK = 1 << 10,
}
