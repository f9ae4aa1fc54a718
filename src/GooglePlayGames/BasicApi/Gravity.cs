namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Specifies where on the screen popups should appear during games integration.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Places popups on screen top.
        /// </summary>
        TOP = 0x30,  /* Note: this must be kept in sync with Gravity.TOP in the native wrapper! */

        /// <summary>
        /// Places popups on screen bottom.
        /// </summary>
        BOTTOM = 0x50,  /* Note: this must be kept in sync with Gravity.BOTTOM in the native wrapper! */

        /// <summary>
        /// Places popups left to screen center.
        /// </summary>
        LEFT = 0x03,  /* Note: this must be kept in sync with Gravity.LEFT in the native wrapper! */

        /// <summary>
        /// Places popups right to screen center.
        /// </summary>
        RIGHT = 0x05,  /* Note: this must be kept in sync with Gravity.RIGHT in the native wrapper! */

        /// <summary>
        /// Centers popups within the screen.
        /// </summary>
        CENTER_HORIZONTAL = 0x01  /* Note: this must be kept in sync with Gravity.CENTER_HORIZONTAL in the native wrapper! */
    }
}
