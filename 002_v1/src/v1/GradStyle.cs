namespace v1
{
    /// <summary>
    /// Style of UI Gradient
    /// </summary>
    public enum GradStyle
    {
        /// <summary>
        /// Values follow declaration order; append new styles at the end.
        /// </summary>
        Red_Fire,
        Cool_Blue,
        Deep_Sky,
        Green,
        Orange,
        Rose,
        UV,
        Sea,
        Paper_Blue,
        TabActive,
        TabInactive
    }
}
