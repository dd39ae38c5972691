namespace Weiqi.Info
{
    /// <summary>
    /// The channel numbers a message carries instead of a room number (WeiqiRootPane.Message).
    /// </summary>
    public static class MessageCode
    {
        /// <summary>
        /// A private talk between two users.
        /// </summary>
        public const int talk = -4;
    }
}
