namespace v1
{
    /// <summary>
    /// Very specific aspect ratio type. Wrong value can destroy every pixel of the game! Be sure to know exact scene resolution and scale that
    /// this game will be built on.
    /// </summary>
    public enum ASPECT_RATIO
    {
        /// <summary>
        /// Portrait 320x480
        /// </summary>
        IPHONE,

        /// <summary>
        /// Landscape 1024x768
        /// </summary>
        IPAD,

        IPHONE5,

        /// <summary>
        /// portrait 480x853
        /// </summary>
        RATIO16_9,

        /// <summary>
        /// No member has an explicit value, so inserting or reordering one renumbers every later
        /// member. For example, RATIO10_7 is 4.
        /// </summary>
        RATIO10_7,

        /// <summary>
        /// portrait 480x800
        /// </summary>
        RATIO5_3,
        RATIO16_10,
        RATIO3_2,
        /// <summary>
        /// landscape 480x640
        /// </summary>
        RATIO4_3
    }
}
