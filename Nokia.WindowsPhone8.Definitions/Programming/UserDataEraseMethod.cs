namespace Nokia.WindowsPhone8.Definitions.Programming
{
    /// <summary>
    /// Method of erasing the user data.
    /// </summary>
    public enum UserDataEraseMethod
           {
            /// <summary>
            /// Short erase. All visible information to host will be removed. Device is no longer bootable before new filesystem is flashed.
            /// </summary>
            Normal = 0,

            /// <summary>
            /// Full erase. All information to host will be removed. Old data cannot be recovered.
            /// </summary>
            Secure,
        }
}
