namespace Nokia.Antares.FiRe.Connection
{
    /// <summary>
    /// Codes step by ten: 0x0A is 10 and 0x14 is 20, up to 0x78 at 120. Unknown follows at 121.
    /// </summary>
    public enum NcomStatusCode : int
    {
        Ok = 0x0A,
        PasswordAboutToExpire = 0x14,
        InvalidUsernamePassword = 0x1E,
        UnauthorizedAccount = 0x28,
        InternalAccount = 0x32,
        AccountBlocked = 0x46,
        WeakPassword = 0x50,
        FirstLogin = 0x5A,
        PasswordExpired = 0x64,
        PasswordBlacklisted = 0x6E,
        PasswordAlreadyUsed = 0x78,
        Unknown = 121,

        // Note: add more if needed but Ok is always 0x0A, Unknown is always bigger than 100.
    }
}
