namespace Jalbevo
{
    /// <summary>
    /// How the player signs in, as the client keeps it in its saved preferences.
    /// </summary>
    public enum LOGIN_TYPE
    {
        GUEST = 1,
        FACEBOOK = 2,
        TWITTER = 3,
        GOOGLE = 4,
        TALVOVIA = 5,
    }
}
