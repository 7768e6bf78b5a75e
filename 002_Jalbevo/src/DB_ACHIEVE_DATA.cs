namespace Jalbevo
{
    /// <summary>
    /// The achievement totals of an account: DB_ACHIEVE_AND_COIN_DATA holds every field that
    /// PlayerDataCache.UpdateData reads of it.
    /// </summary>
    public class DB_ACHIEVE_DATA : DB_ACHIEVE_AND_COIN_DATA
    {
    }
}
